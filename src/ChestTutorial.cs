/*
 * Runs the chest tutorial as four steps chosen by eChestTutotrialStep. PlayStep calls the step's
 * method and then sends an analytics custom event named after the step. The first step empties
 * slot 0, stops the pet and shows the pop-up with a tap hand; the third step's text callback plays
 * the final step, which re-enables buttons, resumes the pet and records completion under
 * TutorialManager.chestTutorialKey.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class ChestTutorial : MonoBehaviour
{
    public static ChestTutorial instance;

    public int currentStep = 0;

    public GameObject popUp;
    public TextMeshProUGUI tutorialTextPop;
    public GameObject nextButton;

    public Transform dialog;
    public GameObject tapHand;

    public AnimatedGameText animText;
    public GameObject dialogArrow;

   

    // Start is called before the first frame update
    void Start()
    {
        // Assigned in Start, so other scripts reach this object through instance only once Start
        // has run.
        instance = this;
    }

    public void PlayStep(eChestTutotrialStep step)
    {
        switch (step)
        {
            case eChestTutotrialStep.TAP_TRAVEL_BUTTON:
                FirstStep();
                break;
            case eChestTutotrialStep.WAITFOR_TRAVEL:
                SecondStep();
                break;
            case eChestTutotrialStep.TAKE_TREASURE:
                ThirdStep();
                break;
            case eChestTutotrialStep.ENDTUTORIAL:
                FinalStep();
                break;
        }

        Analytics.CustomEvent(step.ToString());
    }

    private void FirstStep()
    {
        TutorialManager.instance.exploreBubble.SetActive(true);

        CanvasManager.instance.playButton.interactable = true;

        PetBehaviour.instance.StopMoving();

        TutorialManager.instance.chests.SetActive(true);
        // Slot 0 is always unlocked, so emptying it gives the tutorial a free slot to fill.
        ChestController.EmptyChest(0);

        TutorialManager.instance.exploreBubble.SetActive(true);



        dialogArrow.SetActive(false);
        popUp.SetActive(true);
        nextButton.SetActive(false);
        tapHand.SetActive(true);

        animText.TriggerAnimation(Google2u.Game.rowIds.tutorial_explore_send, null, null);
    }

    private void SecondStep()
    {
        tapHand.SetActive(false);
        animText.TriggerAnimation(Google2u.Game.rowIds.tutorial_explore_waiting, null, null);
    }

    private void ThirdStep()
    {
        dialogArrow.SetActive(true);
        nextButton.SetActive(true);
        // The last argument is a callback that plays ENDTUTORIAL, so the final step comes from
        // this text animation rather than a separate call.
        animText.TriggerAnimation(Google2u.Game.rowIds.tutorial_explore_treasures, null, ()=> 
        {
            PlayStep(eChestTutotrialStep.ENDTUTORIAL);
            
        });
        
    }

    private void FinalStep()
    {
        CanvasManager.instance.InteractableButtons(true);
        popUp.SetActive(false);
        PetBehaviour.instance.ResumeMoving();

        // Any value marks completion under the key defined in TutorialManager; "DONE" is what is
        // written.
        PlayerPrefs.SetString(TutorialManager.chestTutorialKey, "DONE");
    }
}
