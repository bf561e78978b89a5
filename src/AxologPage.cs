/*
 * Shows one page of a room's items in the child ItemSlot components and steps between pages with
 * wrap-around. DisplayRoom remembers the last room drawn, so page moves redraw that same room.
 */
using UnityEngine;
using UnityEngine.UI;

public class AxologPage : MonoBehaviour
{

    public int PageID = 0;
    int DisplayRoom = 0;
    /// <summary>
    /// The last page index, one page per axolotl skin; the length is already an int, so the floor
    /// changes nothing.
    /// </summary>
    public int PageLimit
    {
        get
        {
            return Mathf.FloorToInt(Skinner.instance.axolotls.Length) - 1;
        }
    }

    public ItemSlot[] _slots;
    /// <summary>
    /// The slots are found once among all children, inactive ones included. The search runs again
    /// only while the cached array is null or empty.
    /// </summary>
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
        // Page n starts at item n times the slot count. With 8 slots and 24 items, page 2 shows
        // items 16 to 23, and any slot past the room's limit is disabled.
        int StartPosition = PageID * slots.Length;
        DisplayRoom = RoomID;
        for (int i = 0; i < slots.Length; i++)
        {
            if (StartPosition + i < ItemController.ItemLimits[DisplayRoom])
            {
                slots[i].DrawItem(StartPosition + i, RoomID, ItemController.GetSprite(StartPosition + i, RoomID));                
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
        if (PageID > PageLimit) PageID = 0;
        DrawItemsOnPage(DisplayRoom);
    }

    public void MovePreviousPage()
    {
        PageID--;
        if (PageID < 0) PageID = PageLimit;
        DrawItemsOnPage(DisplayRoom);
    }
}
