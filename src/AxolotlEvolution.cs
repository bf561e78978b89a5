/*
 * Stores the pet's age, experience, skin IDs, current type and per-type unlock flags in
 * PlayerPrefs, and exposes them through static getters and setters. The age, experience and skin
 * getters write 0 when their key is missing, so the first read creates the key. Experience is
 * changed through SetExp, which stores the total and raises ExpChange. AddExp goes through SetExp
 * only while ExperienceBehaviour.canAdd is true. A type counts as unlocked when a key built from
 * the unlock prefix and the enum name exists. SetCurrentUnlocked records which type was newly
 * unlocked, or RANDOM if it was already unlocked, and isCurrentColorNew reads that record back.
 */
using System;
using UnityEngine;



public static class AxolotlEvolution {

    private static string ageDataName = "AXOLOTLAGE_";
    private static string expDataName = "EXPERIENCE_";
    private static string skinDataName = "CURRENT_FIRST_SKIN_";
    private static string previousSkinDataName = "CURRENT_SECOND_SKIN_";
    private static string currentAxolotlDataName = "AXOLOTLTYPE_ID_";
    /// <summary>
    /// Each unlock flag is this prefix followed by the enum member's name, stored with value 1.
    /// Only the key's presence is ever checked, never its value.
    /// </summary>
    public static string axolotlUnlockDataName = "AXOLOTL_UNLOCKED_";
    public static string currentUnlockDataName = "CURRENT_AXOLOTL_UNLOCKED_";

    public delegate void ExperienceEvent(float exp);
    /// <summary>
    /// Raised by SetExp with the new stored total, not with the amount that was added.
    /// </summary>
    public static event ExperienceEvent ExpChange;

    public static int GetAge() {
        if(!PlayerPrefs.HasKey(ageDataName)) {
            PlayerPrefs.SetInt(ageDataName,0);
        }
        return PlayerPrefs.GetInt(ageDataName);
    }

    public static void SetAge(eAxolotlAge age) {
        PlayerPrefs.SetInt(ageDataName, (int)age);
    }

    public static float GetExp() {
        if (!PlayerPrefs.HasKey(expDataName)) {
            PlayerPrefs.SetFloat(expDataName, 0);
        }
        return PlayerPrefs.GetFloat(expDataName);
    }

    /// <summary>
    /// Example: a stored 3.5 plus 0.2 saves 3.7, and subscribers receive 3.7. While
    /// ExperienceBehaviour.canAdd is false, the amount is dropped with no event.
    /// </summary>
    public static void AddExp(float Quantity) {
        if (ExperienceBehaviour.canAdd) {
            SetExp(GetExp() + Quantity);
        }
    }

    public static void SetExp(float exp) {
        PlayerPrefs.SetFloat(expDataName, exp);

        if(ExpChange != null) ExpChange.Invoke(exp);
    }

    public static void UnlockSkindID(eAxolType color) {
        if (!IsAxolotlUnlocked(color)) {
            SetUnlockedAxolotl(color);
        }
    }

    public static int GetSkinID() {
        if (!PlayerPrefs.HasKey(skinDataName)) {
            PlayerPrefs.SetInt(skinDataName,0);
        }
        return PlayerPrefs.GetInt(skinDataName);
    }

    public static void SetPreviousSkinID(int skinID) {
        PlayerPrefs.SetInt(previousSkinDataName, skinID);
    }

    public static int GetPreviousSkinID() {
        if(!PlayerPrefs.HasKey(previousSkinDataName)) {
            PlayerPrefs.SetInt(previousSkinDataName,0);
        }
        return PlayerPrefs.GetInt(previousSkinDataName);
    }

    /// <summary>
    /// Stores the type as its int value, refreshes the sticker when an ExperienceBehaviour instance
    /// exists, then unlocks the matching color in ColorDataController. It does not set the axolotl
    /// unlock flag.
    /// </summary>
    public static void SetAxolotlIdentifier(eAxolType color) {
        
        PlayerPrefs.SetInt(currentAxolotlDataName, (int)color);

        if (ExperienceBehaviour.instance != null) {
            ExperienceBehaviour.instance.UpdateCurrentSticker();
        }

        if (!ColorDataController.IsColorUnlocked(color)) {
            ColorDataController.UnlockColor(color);
        }
    }

    /// <summary>
    /// Static, so the last drawn value carries over between calls.
    /// </summary>
    static int randomColor = 0;

    /// <summary>
    /// Integer Random.Range excludes its upper bound, so the draw runs from 0 to the number of enum
    /// names minus one. During the main tutorial the draw repeats until it is nonzero. Because the
    /// field is static, a nonzero value left from an earlier call skips the loop entirely and is
    /// reused.
    /// </summary>
    public static void SetRamdomAxolotlIdentifier() {
        if (TutorialManager.OnMainTutorial) {
            while(randomColor == 0) {
                randomColor = UnityEngine.Random.Range(0, Enum.GetNames(typeof(eAxolType)).Length);
                SetCurrentUnlocked((eAxolType)randomColor);
                PlayerPrefs.SetInt(currentAxolotlDataName, randomColor);
            }
        } else {
            randomColor = UnityEngine.Random.Range(0, Enum.GetNames(typeof(eAxolType)).Length);

            SetCurrentUnlocked((eAxolType)randomColor);

            PlayerPrefs.SetInt(currentAxolotlDataName, randomColor);
        }

        if (ExperienceBehaviour.instance != null) {
            ExperienceBehaviour.instance.UpdateCurrentSticker();
        }
        // Runs after SetCurrentUnlocked. That call therefore still sees whether the type was
        // locked before this method ran.
        SetUnlockedAxolotl((eAxolType)randomColor);
        ColorDataController.UnlockColor((eAxolType)randomColor);
    }

    public static eAxolType GetAxolotlIdentifier() {
        // Nothing writes a default here; a missing key reads as 0 in PlayerPrefs.
        return (eAxolType)PlayerPrefs.GetInt(currentAxolotlDataName);
    }

    public static void SetUnlockedAxolotl(eAxolType color) {
        PlayerPrefs.SetInt(axolotlUnlockDataName + color.ToString(), 1);
    }

    public static bool isCurrentColorNew() {
        // True whenever the last SetCurrentUnlocked stored a real type instead of RANDOM.
        if(GetCurrentColorUnlocked() != eAxolType.RANDOM) {
            return true;
        } else {
            return false;
        }
    }

    public static eAxolType GetCurrentColorUnlocked() {
        return (eAxolType)PlayerPrefs.GetInt(currentUnlockDataName);
    }

    /// <summary>
    /// Must run before the type's unlock flag is set. Otherwise it always records RANDOM.
    /// </summary>
    public static void SetCurrentUnlocked(eAxolType color) {
        if (!IsAxolotlUnlocked(color)) {
            PlayerPrefs.SetInt(currentUnlockDataName, (int)color);
        } else {
            PlayerPrefs.SetInt(currentUnlockDataName,(int)eAxolType.RANDOM);
        }
    }

    public static bool IsAxolotlUnlocked(eAxolType color) {
        return PlayerPrefs.HasKey(axolotlUnlockDataName + color.ToString());
    }
}
