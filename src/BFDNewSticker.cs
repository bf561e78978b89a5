/*
 * Shows a sticker panel with the given sprite, plays the serpent reward step while the main
 * tutorial runs, and forwards share taps to the screenshot sharer.
 */
using Google2u;
using UnityEngine;
using UnityEngine.UI;

public class BFDNewSticker : MonoBehaviour
{
    public Image itemDisplay;

    public void Trigger(int ItemID, int RoomID, Sprite displaySprite)
    {
        gameObject.SetActive(true);
        itemDisplay.sprite = displaySprite;
    }

    public void TutorialStep()
    {
        if (TutorialManager.OnMainTutorial)
        {
            FirstTutorial.instance.PlayStep(eTutorialStep.SERPENT_REWARD_TUTORIAL);
        }
    }

    public void ShareScreen()
    {
        AxolScreenShare.instance.TakeScreenshot();
    }
}
