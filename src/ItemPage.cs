using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemPage : MonoBehaviour
{
    public int PageID;
    /// <summary>
    /// Ceiling of item count over slot count, less one, used as the last valid page index; with 10
    /// items and 4 slots it is 2, giving pages 0, 1 and 2, and with 8 items it is 1.
    /// </summary>
    public int PageLimit { get { return Mathf.CeilToInt((float)ItemController.ItemLimits[DisplayRoom] / (float)slots.Length) - 1; } }
    private int DisplayRoom;
    public ItemSlot[] _slots;
    public ItemSlot[] slots
    {
        get
        {
            if (_slots == null || _slots.Length == 0)
            {
                _slots = GetComponentsInChildren<ItemSlot>(true);
            }
            return _slots;
        }
    }

    public void DrawItemsOnPage(int RoomID)
    {
        // Each page starts at PageID times slot count, so with 4 slots page 2 begins at item 8.
        int FirstItemID = PageID * slots.Length;
        DisplayRoom = RoomID;

        for (int i = 0; i < slots.Length; i++)
        {
            // Slots past the room's item count are hidden rather than drawn.
            if ((FirstItemID + i) < ItemController.ItemLimits[DisplayRoom])
            {
                slots[i].DrawItem((FirstItemID + i), RoomID, ItemController.GetSprite((FirstItemID + i), RoomID));
            }
            else
            {
                slots[i].DisableSlot();
            }
        }
    }

    public void MoveNextPage()
    {

        PageID++;

        // Wraps from the last page back to page 0.
        if (PageID > PageLimit)
            PageID = 0;

        DrawItemsOnPage(DisplayRoom);

    }

    public void MovePreviousPage()
    {

        PageID--;

        // Wraps from page 0 to the last page.
        if (PageID < 0)
            PageID = PageLimit;

        DrawItemsOnPage(DisplayRoom);

    }

}
