/*
 * Starts and stops the cleaning activity; cleanValue reads and writes the CLEAN stat kept in
 * AxolotlStats. Trigger closes the love and hunger activities once the first-tutorial key is
 * stored, fires the trigger event, locks camera drag, takes the showerhead start position and
 * marks cleaning as active. FinishEvents undoes that visual and input state, and Finish also lets
 * the mini-game menu open again.
 */
using UnityEngine;
using UnityEngine.Events;

public class CleanBehaviour : MonoBehaviour
{
    public static CleanBehaviour instance;

    public static float cleanValue { get { return AxolotlStats.GetStat(eAxolotlStat.CLEAN); } set { AxolotlStats.SetStat(eAxolotlStat.CLEAN, value); } }

    public float cleanGain = 10.0f;
    bool isCleaning;
    
    public ShowerheadBehaviour showerhead;
    public CleanTimer cleanTimer;
    public UnityEvent onTriggerCleanEvent;
    public UnityEvent onFinishCleanEvent;
    public ManageDropParticles dropManager;

	void Start ()
    {
        // The first CleanBehaviour to start becomes the shared instance; any later copy leaves it
        // unchanged.
        if(instance == null)
            instance = this;
    }

    public void Trigger()
    {
        MiniGameMenu.canOpen = false;
        if (PlayerPrefs.HasKey(TutorialManager.firstTutorialKey))
        {
            // Before the tutorial key exists, the other activities are left running.
            LoveBehaviour.instance.Finish();
            HungerBehaviour.instance.Finish();
        }
        if (onTriggerCleanEvent != null)
            onTriggerCleanEvent.Invoke();
        CameraDrag.Locked = true;
        showerhead.GetStartShowerPos();
        Clean();

        if(!PlayerPrefs.HasKey(TutorialManager.firstTutorialKey))
        {
            FirstTutorial.instance.PlayStep(eTutorialStep.SHOWER_TUTORIAL);
        }
        PetBehaviour.instance.CallCenterAxolotl();
    }
    public void Finish()
    {
        FinishEvents();
        MiniGameMenu.lastTick = Time.time +1;
        MiniGameMenu.canOpen = true;
    }
    /// <summary>
    /// Kept separate from Finish because ExperienceBehaviour.CancelActivities calls it directly,
    /// and evolution must end cleaning without reopening the mini-game menu.
    /// </summary>
    public void FinishEvents()
    {
        if (onFinishCleanEvent != null)
            onFinishCleanEvent.Invoke();
        CanvasManager.instance.InteractableButtons(true);
        isCleaning = false;
        CameraDrag.Locked = false;
        StopAllCoroutines();
        SpriteController.instance.ChangeAnimationTo("Wash", false);
        // Restarting the clean timer loop here means its loop runs again once the shower ends.
        cleanTimer.StartCleanLoop();
        dropManager.ps.Stop();
    }
    public void Clean()
    {
        isCleaning = true;
    }
    void AddClean()
    {
        AxolotlEvolution.AddExp(0.2f);
    }
}
