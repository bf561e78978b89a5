using UnityEngine;

/// <summary>
/// Shows the habitat decorations the player has unlocked. Each unlock is saved as a PlayerPrefs key
/// "HABITAT_ITEM_&lt;id&gt;_&lt;room&gt;". Awake sets the singleton and draws the items at once.
/// </summary>
public class HabitatItemController : MonoBehaviour
{
    public static HabitatItemController instance;
    public HabitatItem[] items;

    const string HabitatItemKey = "HABITAT_ITEM_";

    public int TotalItems
    {
        get
        {
            return items.Length;
        }
    }
    private void Awake()
    {
        instance = this;
        DrawItems();
    }
    /// <summary>
    /// Only turns items on, never off, and checks room 0 only, since it uses IsUnlocked's default
    /// room.
    /// </summary>
    public void DrawItems()
    {
        for (int i = 0; i < TotalItems; i++)
        {
            if (IsUnlocked(i))
            {
                items[i].TurnOn();
            }
        }
    }

    /// <summary>
    /// Room is ignored; the sprite comes from the item's renderer alone.
    /// </summary>
    public Sprite GetSprite(int ID, int Room = 0)
    {
        return items[ID].mRenderer.sprite;
    }

    public bool IsUnlocked(int ID, int Room = 0)
    {
        return PlayerPrefs.HasKey(HabitatItemKey + ID + "_" + Room);
    }

    public void Unlock(int ID, int Room = 0)
    {
        PlayerPrefs.SetInt(HabitatItemKey + ID + "_" + Room, 1);
        items[ID].TurnOn();
    }
}
