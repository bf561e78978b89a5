/*
 * Keeps track of which eAxolType values the player has unlocked and caches sprites for each value.
 * Unlocks are saved as PlayerPrefs keys built from a prefix plus the enum name, with "ADULT_"
 * inserted for adult colors. The two unlocked lists are rebuilt from those keys when their cache
 * is empty. Value 0 is always counted as unlocked in the lists. UnlockColor writes the key and
 * appends to the cached list. UnlockAdultColor writes only the key, and IsAdultColorUnlocked reads
 * PlayerPrefs directly rather than the cached adult list.
 */
using UnityEngine;
using System.Collections.Generic;
public static class ColorDataController
{
    public static Sprite[] sprites;
    public static Sprite Egg;

    static string ColorLockString = "COLOR_UNLOCKED_";
    private static List<eAxolType> _UnlockedColors;
    public static List<eAxolType> UnlockedColors
    {
        get
        {
            if(_UnlockedColors == null)
            {
                _UnlockedColors = new List<eAxolType>();
            }
            // The list is rebuilt only while empty, and value 0 is always added, so after the
            // first build it is only rebuilt if something else clears it.
            if(_UnlockedColors.Count == 0)
            {
                // Each index from 0 to the number of enum names minus one is cast to eAxolType, so
                // this relies on the enum values running in order from 0.
                for (int i = 0; i < System.Enum.GetNames(typeof(eAxolType)).Length; i++)
                {
                    if (!_UnlockedColors.Contains((eAxolType)i))
                    {
                        if (i == 0 || PlayerPrefs.HasKey(ColorLockString + (eAxolType)i))
                        {
                            _UnlockedColors.Add((eAxolType)i);
                        }
                    }
                }
            }

            return _UnlockedColors;
        }
    }

    private static List<eAxolType> _UnlockedAdultColors;
    public static List<eAxolType> UnlockedAdultColors
    {
        get
        {
            if (_UnlockedAdultColors == null)
            {
                _UnlockedAdultColors = new List<eAxolType>();
            }
            if (_UnlockedAdultColors.Count == 0)
            {
                for (int i = 0; i < System.Enum.GetNames(typeof(eAxolType)).Length; i++)
                {
                    if (!_UnlockedAdultColors.Contains((eAxolType)i))
                    {
                        if (i == 0 || PlayerPrefs.HasKey(ColorLockString + "ADULT_" + (eAxolType)i))
                        {
                            _UnlockedAdultColors.Add((eAxolType)i);
                        }
                    }
                }
            }

            return _UnlockedAdultColors;
        }
    }

    public static bool IsColorUnlocked(eAxolType type)
    {
        return UnlockedColors.Contains(type);
    }

    /// <summary>
    /// The check reads PlayerPrefs directly, so here value 0 counts as unlocked only if its adult
    /// key exists.
    /// </summary>
    public static bool IsAdultColorUnlocked(eAxolType type)
    {
        if (PlayerPrefs.HasKey(ColorLockString + "ADULT_" + type))
        {
            return true;
        }

        return false;
    }
    public static void UnlockColor(eAxolType type)
    {
        // The Contains check keeps duplicates out of the cached list and avoids rewriting the key.
        if (!UnlockedColors.Contains(type))
        {
            PlayerPrefs.SetInt(ColorLockString + type, 1);
            UnlockedColors.Add(type);
        }
    }

    public static void UnlockAdultColor(eAxolType type)
    {
        if (!IsAdultColorUnlocked(type))
        {
            PlayerPrefs.SetInt(ColorLockString + "ADULT_" + type, 1);
        }
    }

    public static eAxolType GetRandomUnlockedId()
    {
        // Random.Range with ints excludes the upper bound, and the list always holds at least
        // value 0, so the index is always valid.
        return UnlockedColors[UnityEngine.Random.Range(0, UnlockedColors.Count)];
    }

    /// <summary>
    /// The function draws from a copy of the unlocked list without putting values back. With 3
    /// unlocked colors and Lenght 5, it returns all 3 in random order. A Lenght of 0 or less gives
    /// an empty list.
    /// </summary>
    public static List<eAxolType> GetUniqueRandomColors(int Lenght)
    {
        List<eAxolType> AllIDs = new List<eAxolType>(UnlockedColors);
        List<eAxolType> FinalIDs = new List<eAxolType>();

        for (int i = 0; i < Lenght; i++)
        {
            if (AllIDs.Count == 0)
                break;

            int pos = UnityEngine.Random.Range(0, AllIDs.Count);
            FinalIDs.Add(AllIDs[pos]);

            AllIDs.RemoveAt(pos);
            
        }
        return FinalIDs;
    }

    public static Sprite GetSprite(eAxolType color)
    {
        // The array is created lazily, sized to the enum, and indexed by enum value. Each sprite
        // is loaded once and reused. A failed load leaves null, so the load is tried again on the
        // next call.
        if(sprites == null)
        {
            sprites = new Sprite[System.Enum.GetNames(typeof(eAxolType)).Length];
        }

        if (sprites[(int)color] == null)
        {
            sprites[(int)color] = Resources.Load<Sprite>("Emojis/Sprites/Emoji_" + color.ToString());
        }

        return sprites[(int)color];
    }
    
    public static Sprite GetEggSprite(eAxolType color)
    {
        // Only one egg sprite is held at a time. The previous one is unloaded before the next is
        // loaded, so a sprite returned earlier should not be kept after a later call.
        if(Egg != null)
        {
            Resources.UnloadAsset(Egg);
        }
        Egg = Resources.Load<Sprite>("Emojis/Eggs/Egg_" + color.ToString());

        
        return Egg;
    }
}
