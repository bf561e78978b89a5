/*
 * Opens the book, which hides the main UI, then shows this panel with the given sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class BFDNewItem : MonoBehaviour
{
    public Image itemDisplay;

    public void Trigger(int ItemID, int RoomID, Sprite displaySprite)
    {
        CanvasManager.instance.OpenBook(true);

        gameObject.SetActive(true);
        itemDisplay.sprite = displaySprite;
    }
}
