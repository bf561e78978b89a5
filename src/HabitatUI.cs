using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one habitat at a time. Each is loaded from Resources as a prefab instance under
/// habitatNode, and the view moves through TotalHabitats with wraparound. TrySetReleasedAxolotl
/// saves a released axolotl into the first free slot and remembers that habitat and slot. On the
/// next OnEnable, the view switches to that habitat and hides the new slot. After 2.4 seconds, the
/// HabitatBFD object is shown, the habitat level rises by one and the axolotl appears. IndexCircles
/// mark the current, unlocked and locked habitats.
/// </summary>
public class HabitatUI : MonoBehaviour
{
    public Animator HabitatBFD;
    public HabitatObject currentHabitat;

    public Transform habitatNode;

    public int CurrentHabitatID;

    public int TotalHabitats = 3;

    public Sprite LockedSprite;

    public Sprite CurrentSprite;

    public Sprite UnusedSprite;

    public GameObject lockedIcon;

    int LastHabitatReleased = -1;

    int LastSlotID = -1;

    public Image[] IndexCircles;

    private void OnEnable()
    {
        if (currentHabitat == null)
        {

            LoadHabitat(CurrentHabitatID);
        }

        // Redraws on each enable so that slots saved while the screen was hidden show up.
        currentHabitat.DrawHabitat();

        if (LastHabitatReleased >= 0)
        {
            EnableBFD();
        }
    }

    public void LoadNextHabitat()
    {
        // Wraps in both directions: with 3 habitats, going next from 2 gives 0, and
        // PreviousHabitat from 0 gives 2.
        if (CurrentHabitatID + 1 >= TotalHabitats)
            CurrentHabitatID = 0;
        else
        {
            CurrentHabitatID++;
        }

        LoadHabitat(CurrentHabitatID);
    }
    public void PreviousHabitat()
    {
        if (CurrentHabitatID - 1 < 0)
            CurrentHabitatID = TotalHabitats - 1;
        else
        {
            CurrentHabitatID--;
        }

        LoadHabitat(CurrentHabitatID);
    }

    void LoadHabitat(int ID)
    {
        if (currentHabitat != null)
        {
            // DrawPreBFD parents HabitatBFD under the habitat's BGParent, so it is moved back here
            // first; otherwise destroying the habitat would destroy it too.
            HabitatBFD.transform.SetParent(this.transform);

            Destroy(currentHabitat.gameObject);
        }

        // The prefab path is "Habitats/HabitatObject_"+ID. Instantiate places a copy under
        // habitatNode, and that copy's OnEnable draws its slots.
        currentHabitat = Resources.Load<HabitatObject>("Habitats/HabitatObject_" + ID);
        currentHabitat = Instantiate(currentHabitat, habitatNode);

        CurrentHabitatID = ID;


        // Hidden on every load, so it only appears when TriggerBFD shows it.
        HabitatBFD.gameObject.SetActive(false);

        for (int i = 0; i < IndexCircles.Length; i++)
        {
            // lockedIcon shows the lock state of the current habitat only; the other circles show
            // their own lock state through their sprites.
            if (i == CurrentHabitatID)
            {
                if(!HabitatController.IsHabitatUnlocked(i))
                {
                    lockedIcon.SetActive(true);
                }
                else
                {
                    lockedIcon.SetActive(false);
                }
                IndexCircles[i].sprite = CurrentSprite;
            }
            else
            {
                if(HabitatController.IsHabitatUnlocked(i))
                    IndexCircles[i].sprite =  UnusedSprite;
                else
                    IndexCircles[i].sprite = LockedSprite;
            }
        }

    }

    public void SetHabitat(int ID)
    {
        LoadHabitat(ID);
    }

    void EnableBFD()
    {
        // Switches to the habitat that received the axolotl before drawing, since the slot
        // position is read from currentHabitat.
        if (CurrentHabitatID != LastHabitatReleased)
        {
            LoadHabitat(LastHabitatReleased);
        }

        DrawPreBFD();

        // Called by name after 2.4 seconds of scaled time; if the name changes, the call silently
        // fails.
        Invoke("TriggerBFD", 2.4f);

    }

    int PreDrwaBFDSlot;

    void DrawPreBFD()
    {
        Debug.Log("Drawing pre bfd");
        // The slot is copied because LastSlotID can change before TriggerBFD runs. TriggerBFD uses
        // the copy and then clears the remembered habitat and slot.
        PreDrwaBFDSlot = LastSlotID;
        HabitatBFD.transform.position = currentHabitat.axolots[LastSlotID].transform.position;
        HabitatBFD.transform.SetParent(currentHabitat.BGParent);
        HabitatBFD.gameObject.SetActive(false);
        currentHabitat.SetHabitatLevel(currentHabitat.level);
        // The new axolotl's slot is made invisible until TriggerBFD sets its alpha back to 1.
        currentHabitat.axolots[LastSlotID].group.alpha = 0;
    }

    void TriggerBFD()
    {
        HabitatBFD.gameObject.SetActive(true);
        // The increment saves through the level property before SetHabitatLevel applies it. For
        // example, level 0 becomes 1, which enables LevelPairs[1].pairs[1].
        currentHabitat.level++;
        currentHabitat.SetHabitatLevel(currentHabitat.level);
        currentHabitat.axolots[PreDrwaBFDSlot].group.alpha = 1;
        LastHabitatReleased = -1;
        LastSlotID = -1;
    }

    public void TrySetReleasedAxolotl(int BranchType, int SubType)
    {
        // Searching for a free habitat can unlock habitats along the way. When every slot is full,
        // the result is -1, and nothing is saved or remembered.
        int HabitatID = HabitatController.GetAvaiableHabitat();

        if (HabitatID >= 0)
        {
            // This habitat was chosen because it has a free slot, so Slot is 0 or more here.
            int Slot = HabitatController.GetAvaiableSlot(HabitatID);
            
            LastHabitatReleased = HabitatID;
            LastSlotID = Slot;

            HabitatController.SetHabitatSlotBranch(HabitatID, Slot, BranchType);
            HabitatController.SetHabitatSlotSubType(HabitatID, Slot, SubType);

            Debug.Log("Axolotl: " + BranchType + "," + SubType + " is now set on habitat: " + HabitatID + " at slot: " + Slot);
        }
        else
        {
        }
    }
}
