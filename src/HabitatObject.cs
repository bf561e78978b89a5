using UnityEngine;

/// <summary>
/// Lays out one habitat: the slot views are drawn from HabitatController's saved slots, and groups
/// of scene objects are enabled for the current level. The level property reads and writes
/// PlayerPrefs under "HABITAT_LEVEL_"+HabitatId, and a missing key reads as 0. DrawHabitat runs
/// each time the object is enabled.
/// </summary>
[System.Serializable]
public class HabitatLevelList
{
    public HabitatLevelPairs[] pairs;

    public void EnableLevelObjects(int id)
    {
        // The first object stands in for the whole group: if it is already active, or the group is
        // empty, nothing changes. The group's objects are therefore expected to switch on and off
        // together.
        if (pairs[id].LevelObjects.Length == 0 || pairs[id].LevelObjects[0].activeInHierarchy)
            return;

        for (int i = 0; i < pairs[id].LevelObjects.Length; i++)
        {
            pairs[id].LevelObjects[i].SetActive(true);
        }
    }
    public void DisableLevelObjects(int id)
    {
        // Mirrors EnableLevelObjects: it skips the work when the first object is already inactive.
        if (pairs[id].LevelObjects.Length == 0 || !pairs[id].LevelObjects[0].activeInHierarchy)
            return;

        for (int i = 0; i < pairs[id].LevelObjects.Length; i++)
        {
            pairs[id].LevelObjects[i].SetActive(false);
        }
    }
}

[System.Serializable]
public class HabitatLevelPairs
{
    public GameObject[] LevelObjects;
}

public class HabitatObject : MonoBehaviour
{

    public int HabitatId;

    public HabitatLevelList[] LevelPairs;

    public HabitatAxolotl[] axolots;

    public Transform BGParent;

    string levelKey = "HABITAT_LEVEL_";

    public int level
    {
        get
        {
            return PlayerPrefs.GetInt(levelKey + HabitatId);
        }
        set
        {
            PlayerPrefs.SetInt(levelKey + HabitatId, value);
        }
    }

    int TotalAxolotls
    {
        get
        {
            return HabitatController.GetHabitatLength(HabitatId);
        }
    }

    /// <summary>
    /// Returns the index of the first filled slot, not a count, and returns 0 both when slot 0 is
    /// filled and when no slot is.
    /// </summary>
    int ActiveAxolotls
    {
        get
        {
            for (int i = 0; i < TotalAxolotls; i++)
            {
                int Branch = HabitatController.GetHabitatSlotBranch(HabitatId, i);
                int Subtype = HabitatController.GetHabitatSlotSubType(HabitatId, i);

                if(Branch >= 0)
                {
                    return i;
                }

            }

            return 0;
        }
    }

    private void OnEnable()
    {
        DrawHabitat();
    }

    /// <summary>
    /// The axolots array needs an entry for each slot index up to the habitat's length; null
    /// entries are skipped.
    /// </summary>
    public void DrawHabitat()
    {
        for (int i = 0; i < TotalAxolotls; i++)
        {
            int Branch = HabitatController.GetHabitatSlotBranch(HabitatId, i);
            int Subtype = HabitatController.GetHabitatSlotSubType(HabitatId, i);

            if (Branch >= 0)
            {
                if (axolots[i] != null)
                {
                    axolots[i].Show(Branch, Subtype);
                }
            }
            else
            {
                if (axolots[i] != null)
                {
                    axolots[i].Hide();
                }
            }
        }
    }

    /// <summary>
    /// Works only inside LevelPairs[LevelID]: it enables that list's pairs[LevelID] and disables
    /// every other pair. For example, LevelID 1 turns on LevelPairs[1].pairs[1] and turns off
    /// LevelPairs[1].pairs[0] and pairs[2]. An out-of-range LevelID returns before the level is
    /// saved.
    /// </summary>
    public void SetHabitatLevel(int LevelID)
    {
        if (LevelID >= LevelPairs.Length)
            return;

        for (int i = 0; i < LevelPairs[LevelID].pairs.Length; i++)
        {
            if(i == LevelID)
            {
                LevelPairs[LevelID].EnableLevelObjects(i);
            }
            else
            {
                LevelPairs[LevelID].DisableLevelObjects(i);
            }
        }

        level = LevelID;
    }
}
