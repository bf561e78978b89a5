/*
 * Dresses the final scene from progress: it shows one object per unlocked axolotl type while
 * counting them, and the count picks which of the mold stones, dirty water, algae and backlight
 * are visible.
 */
using UnityEngine;

public class LoadEndGame : MonoBehaviour
{
    private int currentLevel;
    public GameObject[] axolotlsObjs;
    public GameObject[] stonesMold;
    public GameObject dirtWater;
    public GameObject algae;
    public GameObject backlight;

    private void OnEnable() 
    {
        // Reset before counting, since the component can be enabled more than once.
        currentLevel = 0;
        CheckAxolotlsUnlock();
        CheckEndGameLevel();
    }

    private void CheckAxolotlsUnlock()
    {
        for(int i = 0; i < axolotlsObjs.Length; i++)
        {
            // Index i is cast to eAxolType, so axolotlsObjs must follow the enum's order.
            if(AxolotlEvolution.IsAxolotlUnlocked((eAxolType)i))
            {
                axolotlsObjs[i].SetActive(true);
                currentLevel++;
            }
            else
            {
                axolotlsObjs[i].SetActive(false);
            }
        }

        Debug.Log(currentLevel);
    }

    private void CheckEndGameLevel()
    {
        // With two unlocked only the algae shows; a count of 8 shows algae and backlight, and
        // counts 4 to 7 match no case and leave every object as it was.
        switch(currentLevel)
        {
            case 0:
                AbleMold(false);
                dirtWater.SetActive(true);
                algae.SetActive(false);
                backlight.SetActive(false);
                break;
            case 1:
                AbleMold(false);
                dirtWater.SetActive(false);
                algae.SetActive(false);
                backlight.SetActive(false);
                break;
            case 2:
                AbleMold(false);
                dirtWater.SetActive(false);
                algae.SetActive(true);
                backlight.SetActive(false);
                break;
            case 3:
                AbleMold(true);
                dirtWater.SetActive(false);
                algae.SetActive(true);
                backlight.SetActive(false);
                break;
            case 8:
                AbleMold(false);
                dirtWater.SetActive(false);
                algae.SetActive(true);
                backlight.SetActive(true);
                break;
        }
    }

    private void AbleMold(bool able)
    {
        for(int i = 0; i < stonesMold.Length; i++)
            stonesMold[i].SetActive(able);
    }
    private void SetAll(bool set)
    {
        AbleMold(set);
        dirtWater.SetActive(set);
        algae.SetActive(set);
        backlight.SetActive(set);
    }
}
