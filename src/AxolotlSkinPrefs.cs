/*
 * Stores the current pattern and gill choice in PlayerPrefs, and marks each chosen id as unlocked
 * under a prefix plus the id, such as PATTERN_UNLOCKED_3.
 */
using System.Collections.Generic;
using UnityEngine;

public class AxolotlSkinPrefs
{

    private static string currentPatternName = "PATTERN_CURRENT";
    public static string unlockedPatternName = "PATTERN_UNLOCKED_";

    private static string currentGillDataName = "GILL_CURRENT";
    public static string unlockedGillDataName = "GILL_UNLOCKED_";

    public static List<int> patternId = new List<int>();

    public static void SetRandomPatternID()
    {
    }

    public static int GetPatternID()
    {
        // A missing key reads as 0 in PlayerPrefs, so pattern 0 is the default.
        return PlayerPrefs.GetInt(currentPatternName);
    }

    public static List<int> GetCollectionPattern()
    {
        // Appends the first pattern index that has no unlocked key to the shared static list and
        // returns that list; entries accumulate across calls. Returns null once every index has a
        // key.
        for (int i = 0; i < Skinner.instance.adultPattern.Length; i++)
        {
            if (!PlayerPrefs.HasKey(unlockedPatternName + i))
            {
                patternId.Add(i);
                return patternId;
            }
        }
        return null;
    }

    public static bool isPatternUnlocked(int value)
    {
        // Only a stored 1 counts, and a missing key reads as 0.
        return PlayerPrefs.GetInt(unlockedPatternName + value) == 1;
    }
    public static bool isGillUnlocked(int value)
    {
        return PlayerPrefs.GetInt(unlockedGillDataName + value) == 1;
    }

    public static void SetPatternID(int value)
    {
        PlayerPrefs.SetInt(currentPatternName, value);
        if (!PlayerPrefs.HasKey(unlockedPatternName + value))
        {
            PlayerPrefs.SetInt(unlockedPatternName + value, 1);
        }
    }
    public static void SetGillsID(int value)
    {
        PlayerPrefs.SetInt(currentGillDataName, value);
        if (!PlayerPrefs.HasKey(unlockedGillDataName + value))
        {
            PlayerPrefs.SetInt(unlockedGillDataName + value, 1);
        }
    }
    public static int GetGillsID()
    {
        return PlayerPrefs.GetInt(currentGillDataName);
    }


}
