/*
 * Saves which axolotl branch and subtype fill each slot of three habitats, using PlayerPrefs keys
 * built from the habitat and slot ids, and finds the first free slot. Habitat 0 always counts as
 * unlocked; the others unlock once a "HABITAT_"+id key is written. A slot is free when its branch
 * key is missing, which reads as -1.
 */
using UnityEngine;

public static class HabitatController
{

    /// <summary>
    /// Slot counts per habitat: 1, 3 and 12, for 16 slots in all. TotalHabitats must not exceed
    /// this array's length.
    /// </summary>
    static int[] HabitatTotalAxols = new int[]
    {
        1,
        3,
        12,
    };
    static int TotalHabitats = 3;
    static string BranchKey = "HABITAT_AXOLOTL_MAINBRANCH_";
    static string SubTypeKey = "HABITAT_AXOLOTL_SUBTYPE_";
    /// <summary>
    /// Scans the habitats in order and unlocks each one it reaches, including the one it returns,
    /// so searching for space unlocks a habitat as soon as the earlier ones are full. For example,
    /// with habitat 0's single slot taken, it unlocks habitat 1 and returns 1. With all 16 slots
    /// full, it returns -1 after unlocking all three.
    /// </summary>
    public static int GetAvaiableHabitat()
    {
        for (int i = 0; i < TotalHabitats; i++)
        {
            if (!IsHabitatUnlocked(i))
                UnlockHabitat(i);
            for (int j = 0; j < HabitatTotalAxols[i]; j++)
            {
                if (GetHabitatSlotBranch(i, j) < 0)
                {
                    return i;
                }
            }
        }

        return -1;
    }

    public static int GetAvaiableSlot(int HabitatID)
    {
        // A HabitatID outside 0 to 2 throws an IndexOutOfRangeException from the array lookup.
        for (int i = 0; i < HabitatTotalAxols[HabitatID]; i++)
        {
            if (GetHabitatSlotBranch(HabitatID, i) < 0)
                return i;
        }

        return -1;
    }


    public static bool IsHabitatUnlocked(int HabitatID)
    {
        if (HabitatID == 0)
            return true;
        return PlayerPrefs.HasKey("HABITAT_" + HabitatID);
    }

    public static void UnlockHabitat(int HabitatID)
    {
        PlayerPrefs.SetInt("HABITAT_" + HabitatID, 1);
    }


    public static void SetHabitatSlotBranch(int HabitatID, int SlotID, int AxolotlTypeID)
    {
        // Example key: habitat 1, slot 2 is saved as "HABITAT_AXOLOTL_MAINBRANCH_1_2".
        PlayerPrefs.SetInt(BranchKey + HabitatID + "_" + SlotID, AxolotlTypeID);
    }
    public static void SetHabitatSlotSubType(int HabitatID, int SlotID, int AxolotlTypeID)
    {
        PlayerPrefs.SetInt(SubTypeKey + HabitatID + "_" + SlotID, AxolotlTypeID);
    }

    public static int GetHabitatLength(int HabitatID)
    {
        return HabitatTotalAxols[HabitatID];
    }

    /// <summary>
    /// -1 means the slot is empty, so only branch ids of 0 or more make a slot count as filled.
    /// </summary>
    public static int GetHabitatSlotBranch(int HabitatID, int SlotID)
    {
        if (PlayerPrefs.HasKey(BranchKey + HabitatID + "_" + SlotID))
            return PlayerPrefs.GetInt(BranchKey + HabitatID + "_" + SlotID);
        return -1;
    }
    public static int GetHabitatSlotSubType(int HabitatID, int SlotID)
    {
        if (PlayerPrefs.HasKey(SubTypeKey + HabitatID + "_" + SlotID))
            return PlayerPrefs.GetInt(SubTypeKey + HabitatID + "_" + SlotID);
        return -1;
    }
}
