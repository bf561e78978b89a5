/*
 * Keeps static item data for rooms: per-room item counts, unlock flags stored as PlayerPrefs keys,
 * and a lazily filled sprite cache loaded from Resources.
 */
using UnityEngine;

public static class ItemController {

    public static int CurrentRoom = 0;

    public static int[] ItemLimits = { 24 };

    public static int GetRandomItem()
    {
        // Picks from room 0 only. The upper bound is exclusive, so with 24 items the result is 0
        // to 23.
        return Random.Range(0, ItemLimits[0]);
    }

    public static void UnlockItem(int Id, int RoomId)
    {
        PlayerPrefs.SetInt("ITEM_" + RoomId + "_" + Id, 1);
    }

    public static bool isItemUnlocked(int Id, int RoomId)
    {
        // An item counts as unlocked when its key exists, whatever value is stored.
        return PlayerPrefs.HasKey("ITEM_" + RoomId + "_" + Id);
    }

    static Sprite[] _itemsSprites;
    static Sprite[] itemSprites
    {
        get
        {
            if (_itemsSprites == null)
            {
                // The cache is sized by room 0's limit and keyed by item ID alone, so sprites from
                // different rooms share slots.
                _itemsSprites = new Sprite[ItemLimits[0]];
            }
            return _itemsSprites;
        }
    }

    public static Sprite GetSprite(int Id, int RoomId = 0)
    {

        if (itemSprites[Id] == null)
        {
            itemSprites[Id] = Resources.Load<Sprite>("Items/Room_" + RoomId + "/Item_" + Id);
        }
        return itemSprites[Id];
    }

    public static void UnloadSprite(int Id)
    {
        if (itemSprites[Id] != null)
        {
            Resources.UnloadAsset(itemSprites[Id]);
            itemSprites[Id] = null;
        }
    }
}
