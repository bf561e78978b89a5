using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GashaponManager : MonoBehaviour
{
    public Animator gashaAnim;
    public int retryTimes;
    public int retryCost;
    int animCount = 0;
    public Image egg;
    public Image[] eggsShuffling;
    public GameObject button;
    public GameObject eggDiscoverred;


    /// <summary>
    /// Each time the panel opens, the eggs are shuffled again and the book and lower buttons are
    /// hidden; DeactivateGasha shows them again.
    /// </summary>
    private void OnEnable()
    {
        GetRandomEggs();
        button.SetActive(true);
        CanvasManager.instance.bookButton.SetActive(false);
        CanvasManager.instance.LowerButtons.SetActive(false);
    }

    //IN CHARGE OF PUTTING ALL THE EGGS IN A RANDOM ORDER
    void GetRandomEggs()
    {
        //INITIALIZE ALL THE LISTS
        //Below is the list that displays all available ids
        List<int> cacheIds = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8 };

        //This list will save the random order of the ids
        List<int> randomEggsIndex = new List<int>();

        //This loop will go through every id in the list of available ids 
        while (cacheIds.Count != 0)
        {
            //This will get a random index from the available id list
            int random = Random.Range(0, cacheIds.Count);

            //This will add the id and the spot on the random list
            randomEggsIndex.Add(cacheIds[random]);

            //This will remove the id from the available od list
            cacheIds.RemoveAt(random);
        }

        //This will update the eggs' sprites
        for (int i = 0; i < eggsShuffling.Length; i++)
        {
            // eggsShuffling must have no more than nine entries, and Skinner.instance.eggs must
            // have at least nine.
            eggsShuffling[i].sprite = Skinner.instance.eggs[randomEggsIndex[i]];
        }
    }

    public void TriggerGasha()
    {
        gashaAnim.SetTrigger("Shuffle");
        PetBehaviour.instance.gameObject.SetActive(true);
        // The egg shown is the current axolotl's, so the shuffle is only for show and does not
        // choose the result.
        egg.sprite = Skinner.instance.GetCurrentAxolotl().egg;
        egg.material = Skinner.instance.GetCurrentAxolotl().colorMaterial;
        if (TutorialManager.OnMainTutorial)
        {
            FirstTutorial.instance.gachaHand.SetActive(false);
        }
        button.SetActive(false);
    }

    public void Retry()
    {
        // Resetting the count means AddToCount has to reach retryTimes again before the reveal.
        animCount = 0;

        if (CanPurchaseRetry())
        {
            // The coins are already taken in CanPurchaseRetry before the animation starts.
            gashaAnim.SetTrigger("Retry");
            ExperienceBehaviour.instance.SetBabyStage();
        }
        else
        {
        }
    }

    bool CanPurchaseRetry()
    {
        //Retry in normal mode
        if (Inventory.CanUseCoins(retryCost))
        {
            Inventory.PurchaseWithCoins(retryCost);
            return true;
        }
        return false;
    }


    /// <summary>
    /// No code here calls this method, so it is presumably called by an animation event; the reveal
    /// happens once retryTimes calls have been made.
    /// </summary>
    void AddToCount()
    {
        animCount++;
        if (animCount >= retryTimes)
        {
            TriggerGasha();
        }
    }

    public void ExitGasha()
    {
        gashaAnim.SetTrigger("Exit");
        if (TutorialManager.OnMainTutorial)
        {
            FirstTutorial.instance.PlayStep(eTutorialStep.PRESENT_EGG);
        }
    }

    public void DeactivateGasha()
    {
        CanvasManager.instance.bookButton.SetActive(true);
        CanvasManager.instance.LowerButtons.SetActive(true);
        CanvasManager.instance.HideAllMenu(true);
        gameObject.SetActive(false);
    }
}
