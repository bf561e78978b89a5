/*
 * Shows one item of a page: unlocked items are drawn in white with a live button, locked ones
 * tinted black with the button off, and a tap hands the slot to ItemLog.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemSlot : MonoBehaviour
{
    public Image display;
    public Button button;
    private bool isUnlocked;
    public int itemID;

    public void DrawItem(int ItemID, int RoomID, Sprite itemSprite)
    {

        isUnlocked = ItemController.isItemUnlocked(ItemID, RoomID);
        itemID = ItemID;
        display.enabled = true;

        display.sprite = itemSprite;

        if (isUnlocked)
        {
            button.interactable = true;
            display.color = Color.white;
        }
        else
        {
            button.interactable = false;
            display.color = Color.black;
        }

    }

    public void DisableSlot()
    {
        // Only the image is hidden; the button keeps its last interactable state.
        display.enabled = false;
    }

    public void OnTap()
    {
        ItemLog.instance.SelectItem(this);
    }

}
