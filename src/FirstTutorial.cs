/*
 * Runs the first-play tutorial as a chain of eTutorialStep steps, all entered through PlayStep,
 * which does nothing once the completion key is stored in PlayerPrefs. Start checks that key and
 * either starts the first step or marks the main tutorial as off. Some steps move on by
 * themselves: they pass animText.TriggerAnimation a callback that calls PlayStep with the next
 * step when the text animation ends. Other steps only set up hands, arrows and button states, then
 * wait for an outside call to PlayStep; GashaponManager, for example, calls it with PRESENT_EGG.
 * EndTutorial stores the key, restores camera and pet control, grants 100 coins and shows the main
 * UI again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Google2u;
using UnityEngine.Analytics;

public class FirstTutorial : MonoBehaviour
{
    //Singleton
    public static FirstTutorial instance;

    //Steps I: Start of tutorial
    public int currentStep;
    public GameObject tutorialHand;
    public GameObject evoTap;
    public GameObject popUp;
    public TextMeshProUGUI tutorialTextPop; 
    public GameObject nextButtonPanel;
    public ShowerheadBehaviour showerhead;
    public HungerBehaviour hBehavRef;
    public MiniGameMenu minigameMenu;
    public GameObject dialog;
    public GameObject dialogArrow;
    public AnimatedGameText animText;
    public GameObject dirtPassing;
    public GameObject screenBlock;
    public GameObject signalArrow;
    public GameObject showerArrow;
    public GameObject gachaHand;
    public GameObject foodHand;
    public GameObject retryButtonGacha;
    public GameObject activities;
    private void Start()
    {
        // The singleton is assigned in Start, not Awake, so scripts that read
        // FirstTutorial.instance before this Start has run find it unset.
        instance = this;
        // Only the presence of the key matters, not its value; EndTutorial stores "DONE" under it.
        if (!PlayerPrefs.HasKey(TutorialManager.firstTutorialKey))
        {
            TutorialManager.instance.SetOnMainTutorial(true);
            FirstStep();
        }
        else
        {
            TutorialManager.instance.SetOnMainTutorial(false);
        }
    }
    public void NextStep()
    {
        // NextStep always plays SHOW_CHILD, whatever step is current.
        PlayStep(eTutorialStep.SHOW_CHILD);
    } 

    public void PlayStep(eTutorialStep StepToPlay)
    {
        // This repeats the Start check, so calls that arrive after the tutorial has finished do
        // nothing: no step, no tap sound and no analytics event.
        if (PlayerPrefs.HasKey(TutorialManager.firstTutorialKey))
        {
            return;
        }
        AudioManager.instance.PlaySound(eSoundClips.tapburbuja);
        switch (StepToPlay)
        {
            case eTutorialStep.INTRODUCTION:
                FirstStep();
                break;
            case eTutorialStep.AXOLOTL_DESCRIPTION:
                SecondStep();
                break;
            case eTutorialStep.PET_TUTORIAL:
                ThirdStep();
                break;
            case eTutorialStep.PET_COMPLIMENT:
                FourthStep();
                break;
            case eTutorialStep.PET_FINISH:
                FifthStep();
                break;
            case eTutorialStep.FEED_TUTORIAL:
                SixthStep();
                break;
            case eTutorialStep.FEED_WAIT_FILL:
                SeventhStep();
                break;
            case eTutorialStep.BAR_TUTORIAL:
                EightStep();
                break;
            case eTutorialStep.BAR_TUTORIAL_2:
                NinthStep();
                break;
            case eTutorialStep.GUNK_ACTIVATE:
                TenthStep();
                break;
            case eTutorialStep.SHOWER_TUTORIAL:
                EleventhStep();
                break;
            case eTutorialStep.TURN_OFF_SHOWER:
                TurnOffShower();
                break;
            case eTutorialStep.TAP_EVOLUTION:
                TwelfthStep();
                break;
            case eTutorialStep.DISABLE_TAP_TUTORIAL:
                ThirteenthStep();
                break;
            case eTutorialStep.SERPENT_REWARD_TUTORIAL:
                FourteenthStep();
                break;
            case eTutorialStep.PRESENT_EGG:
                PresentEgg();
                break;
            case eTutorialStep.NEW_EGG_TUTORIAL:
                FifteenthStep();
                break;
            case eTutorialStep.SHOW_CHILD:
                SixteenthStep();
                break;
            case eTutorialStep.SHOW_CHILD_2:
                // SHOW_CHILD_2 only plays the tap sound and sends the analytics event.
                break;
            case eTutorialStep.ENDTUTORIAL:
                EndTutorial();
                break;
        }
        // The event is named after the enum member, e.g. "PET_TUTORIAL", and it is sent after the
        // step's method has run.
        Analytics.CustomEvent(StepToPlay.ToString());
    }
    private void FirstStep()
    {
        CanvasManager.instance.OpenBook(false);

        popUp.SetActive(true);
        // When the tutorial_1 text finishes, the callback plays AXOLOTL_DESCRIPTION, and
        // SecondStep chains on to PET_TUTORIAL in the same way, so the intro runs without player
        // input until ThirdStep.
        animText.TriggerAnimation(Game.rowIds.tutorial_1, null, ()=>PlayStep(eTutorialStep.AXOLOTL_DESCRIPTION));
        // Camera dragging and the pet's behaviour stay disabled for the whole tutorial, until
        // EndTutorial turns them back on.
        CameraDrag.instance.enabled = false;
        PetBehaviour.instance.enabled = false;
    }
    private void SecondStep()
    {
        animText.TriggerAnimation(Game.rowIds.tutorial_2, null, () => PlayStep(eTutorialStep.PET_TUTORIAL));
    }
    private void ThirdStep()
    {
        // No callback is passed to the text animation here, so the flow stops until the player's
        // love-button interaction leads to a PlayStep call from outside this class.
        SpriteController.instance.ChangeAnimationTo("Sad", true);
        TutorialManager.instance.loveBubble.SetActive(true);
        tutorialHand.SetActive(true);
        dialogArrow.SetActive(false);
        nextButtonPanel.SetActive(false);
        CanvasManager.instance.loveButton.interactable = true;
        animText.TriggerAnimation(Game.rowIds.tutorial_3);
    }
    private void FourthStep()
    {
        tutorialHand.SetActive(false);
        dialog.SetActive(false);
    }
    private void FifthStep()
    {
        dialogArrow.SetActive(true);
        nextButtonPanel.SetActive(true);
        // Steps FIFTH through TWELFTH call InteractableButtons(false) before enabling any single
        // button, so only the button the step names remains usable.
        CanvasManager.instance.InteractableButtons(false);
    }
    private void SixthStep()
    {
        dialog.SetActive(true);
        SpriteController.instance.ChangeAnimationTo("Hungry", true);
        HungerTimer.instance.EnableHungerParticles(ExperienceBehaviour.currentAge, true);
        TutorialManager.instance.feedBubble.SetActive(true);
        dialogArrow.SetActive(false);
        tutorialHand.SetActive(true);
        nextButtonPanel.SetActive(false);
        CameraDrag.Locked = true;
        CanvasManager.instance.foodButton.interactable = true;
        // The hand moves relative to its current position, so the offsets add up. It is 3.1 units
        // right of its ThirdStep position here, and BeforeDirtStep adds 1.9 more, for 5.0 in
        // total. This holds only if nothing else moves the hand and the steps run once, in order.
        tutorialHand.transform.position = new Vector3(tutorialHand.transform.position.x + 3.1f, tutorialHand.transform.position.y, tutorialHand.transform.position.z);
        animText.TriggerAnimation(Game.rowIds.tutorial_4);
    }
    private void SeventhStep()
    {
        dialog.SetActive(false);
        CanvasManager.instance.InteractableButtons(false);
        // The food button is set interactable after the bulk call, so it stays usable even if that
        // call switched it off.
        CanvasManager.instance.foodButton.interactable = true;
    }
    private void EightStep()
    {
        foodHand.SetActive(false);
        dialog.SetActive(true);
        CanvasManager.instance.FeedButton();
        CanvasManager.instance.InteractableButtons(false);
        signalArrow.SetActive(true);
        // tutorial_5 chains to BAR_TUTORIAL_2, and its tutorial_6 text chains to GUNK_ACTIVATE, so
        // both bar explanations play back to back.
        animText.TriggerAnimation(Game.rowIds.tutorial_5, null, () => PlayStep(eTutorialStep.BAR_TUTORIAL_2));
    }
    private void NinthStep()
    {
        animText.TriggerAnimation(Game.rowIds.tutorial_6, null, () => PlayStep(eTutorialStep.GUNK_ACTIVATE));
    }
    private void TenthStep()
    {
        signalArrow.SetActive(false);
        dialog.SetActive(false);
        StartCoroutine(DirtPassing());
    }
    /// <summary>
    /// Shows the dirt effect and starts the slow dirtying for the current age. After 3.5 seconds of
    /// scaled game time, BeforeDirtStep hides the effect and brings back the dialog and hand.
    /// </summary>
    public IEnumerator DirtPassing()
    {
        dirtPassing.gameObject.SetActive(true);
        showerhead.TurnOnDirtSlowly(ExperienceBehaviour.currentAge);
        yield return new WaitForSeconds(3.5f);
        BeforeDirtStep();
    }
    private void BeforeDirtStep()
    {
        dialog.SetActive(true);
        CanvasManager.instance.InteractableButtons(false);
        CanvasManager.instance.sleepButton.interactable = true;
        TutorialManager.instance.showerBubble.SetActive(true);
        tutorialHand.SetActive(true);
        dirtPassing.gameObject.SetActive(false);
        tutorialHand.transform.position = new Vector3(tutorialHand.transform.position.x + 1.9f, tutorialHand.transform.position.y, tutorialHand.transform.position.z);
        animText.TriggerAnimation(Game.rowIds.tutorial_7);
    }
    private void EleventhStep()
    {
        showerArrow.SetActive(true);
        
        dialog.SetActive(false);
        tutorialHand.SetActive(false);
        StopCoroutine(DirtPassing());
    }
    private void TurnOffShower()
    {
        // Turning off the shower also calls CleanBehaviour.Finish, so the shower activity ends
        // here and is not left to run on its own.
        showerArrow.SetActive(false);
        CleanBehaviour.instance.Finish();
        CanvasManager.instance.InteractableButtons(false);
    }
    private void TwelfthStep()
    {
        showerArrow.SetActive(false);
        dialog.SetActive(true);
        evoTap.SetActive(true);
        dialogArrow.SetActive(true);
        CanvasManager.instance.InteractableButtons(false);
        animText.TriggerAnimation(Game.rowIds.tutorial_8);
    }
    private void ThirteenthStep()
    {
        evoTap.SetActive(false);
        dialog.SetActive(false);
    }
    private void FourteenthStep()
    {
        dialog.SetActive(false);
        gachaHand.SetActive(true);
        // The retry button is hidden for the first gacha roll; FifteenthStep shows it again after
        // the egg is presented.
        retryButtonGacha.SetActive(false);
    }
    private void PresentEgg()
    {
        PetBehaviour.instance.CallCenterAxolotl(null);
        gachaHand.SetActive(false);
        dialog.SetActive(true);
        // Centers the axolotl and, when the tutorial_10 text ends, plays NEW_EGG_TUTORIAL
        // automatically.
        animText.TriggerAnimation(Game.rowIds.tutorial_10, null, () => PlayStep(eTutorialStep.NEW_EGG_TUTORIAL));
    }
    private void FifteenthStep()
    {
        dialog.SetActive(true);
        animText.TriggerAnimation(Game.rowIds.tutorial_11);
        evoTap.SetActive(true);
        retryButtonGacha.SetActive(true);
    }
    private void SixteenthStep()
    {
        dialog.SetActive(true);
        evoTap.SetActive(false);
        CanvasManager.instance.CloseAllBookPages();
        // Hides the main, activities and money UI while the closing text plays; EndTutorial,
        // reached through the callback, shows all four again.
        TutorialManager.instance.mainUI.SetActive(false);
        CanvasManager.instance.EnableActivitiesUI(false);
        CanvasManager.instance.moneysUI.SetActive(false);
        activities.SetActive(false);
        animText.TriggerAnimation(Game.rowIds.tutorial_12, null, () => PlayStep(eTutorialStep.ENDTUTORIAL));
    }
    private void SeventeenthStep()
    {
        TutorialManager.instance.mainUI.SetActive(false);
        CanvasManager.instance.EnableActivitiesUI(false);
        CanvasManager.instance.moneysUI.SetActive(false);
        animText.TriggerAnimation(Game.rowIds.tutorial_12, null, () => PlayStep(eTutorialStep.ENDTUTORIAL));
    }
    private void EndTutorial()
    {
        CameraDrag.instance.enabled = true;
        PetBehaviour.instance.enabled = true;
        // The 100 coins are granted before the key is stored; once the key exists, PlayStep
        // refuses further steps, so a later ENDTUTORIAL request cannot grant them again.
        Inventory.AddCoins(100);
        PlayerPrefs.SetString(TutorialManager.firstTutorialKey, "DONE");
        PetBehaviour.instance.ResumeMoving();
        // This passes false to SetOnMainTutorial, the same value Start passes for a player who
        // has already finished.
        TutorialManager.instance.SetOnMainTutorial(false);
        TutorialManager.instance.mainUI.SetActive(true);
        CanvasManager.instance.EnableActivitiesUI(true);
        CanvasManager.instance.moneysUI.SetActive(true);
        activities.SetActive(true);
    }
}
