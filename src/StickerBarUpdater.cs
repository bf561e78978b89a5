/*
 * Forwards a call to ExperienceBehaviour's current-sticker update.
 */
using UnityEngine;

public class StickerBarUpdater : MonoBehaviour
{
    public void UpdateBar()
    {
        ExperienceBehaviour.instance.UpdateCurrentSticker();
    }
}
