/*
 * Drives the pet's growth through its ages, using experience stored in AxolotlEvolution and a
 * threshold table picked by tutorial state. While the pet is an egg, each tap runs TapEvolveBaby
 * and adds 0.5 experience until the egg's threshold is reached. At later ages, CheckEvolution runs
 * on every ExpChange and enables the evolve button once the threshold is met. SetEvolutionState
 * then subscribes TapEvolve, and ten taps start WaitForBFD, then BFDEvent, then EvolveEvent, which
 * raises the age and shows the matching prefab. timesTapped and ableToAnimEvo are shared across
 * these steps, and the static canAdd is cleared while the pet is at or over its threshold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.Audio;

public class ExperienceBehaviour : MonoBehaviour
{
    public static bool testMode = true;
    /// <summary>
    /// Each table holds cumulative thresholds indexed by the age's integer value, so age value 1 in
    /// this table needs 20 total experience after the egg's 5.
    /// </summary>
    static float[] _experienceNedded = new float[5] { 5, 20, 80, 150, 0 };
    static float[] _experienceTestingNedded = new float[5] { 5, 20, 50, 70, 0 };
    static float[] _firstAxolotlGrow = new float[5] { 5, 20, 40, 55, 0 };
    static float[] tutorialExperienceNedded = new float[5] { 5, 20, 30, 40, 0 };

    public static ExperienceBehaviour instance;

    public SpriteRenderer EggRenderer;
    public Image evoBarFill;
    public Animator evoStrongestAnimator;
    public Image evoStrongestImage;
    public Image evoStrongestBackImage;
    public Slider evoBarSlider;
    public GameObject[] axolotlPrefabs;
    public Button[] statBubbles;

    /// <summary>
    /// experienceValue has no storage here; it passes straight through to AxolotlEvolution.
    /// </summary>
    public static float experienceValue { get {return AxolotlEvolution.GetExp();} set { AxolotlEvolution.SetExp(value); } }
    public static float[] experienceNedded { get 
        {
            // Three cases: with no tutorial key the tutorial table is used, with fewer than 2 on
            // SerpentPath the first-grow table is used, and otherwise testMode (true by default)
            // picks the testing table.
            if (PlayerPrefs.HasKey(TutorialManager.firstTutorialKey)) {
                if(SerpentPath.GetTotalPath() < 2)
                    return _firstAxolotlGrow;
                return testMode ? _experienceTestingNedded : _experienceNedded; 
            }
            else
                return tutorialExperienceNedded;
        }
    }

    public static eAxolotlAge currentAge { get { return (eAxolotlAge)AxolotlEvolution.GetAge(); } set { AxolotlEvolution.SetAge(value); } }
    public static System.Action<eAxolotlAge> OnEvolution;
    public static bool canAdd = false;
    int timesTapped = 0;
    public int particleVariable = 0;
    public GameObject BFD;
    public Transform bfdBackground;
    public GameObject bfdParticle;

    public Transform bfdPetPos;
    bool freedomReady = false;
    public GameObject releaseObj;
    public GameObject evoBacklight;
    public FirstTutorial firstTutRef;
    public delegate void ExperienceEvent();
    public static ExperienceEvent OnAvatarMode;
    public LoveBehaviour lovBehRef;
    public HungerBehaviour hungBehRef;
    public GameObject[] evolutionSteps;
    public GameObject[] evolutionStepsDark;
    public Button evolutionButton;
    public GameObject evolutionButtonParticles;
    public GameObject evolveArrow;
    public Image progressBar;
    public Image[] axolotlfaceProgressBar;
    public AudioMixerSnapshot evolutionSnap, closedBookSnap;
    public Transform bfdCenterTransform;
    public bool isEvolving = false;
    bool ableToAnimEvo = false;

    void Start()
    {
        instance = this;
        // CheckEvolution and UpdateEvoColor are hooked to static events, which outlive this
        // object, so OnDestroy removes the ExpChange handler.
        AxolotlEvolution.ExpChange += CheckEvolution;
        StickerController.OnStickerTap += UpdateEvoColor;
        PetInput.TapInput -= TapEvolve;
        // CheckAxolotlExperience runs before the sticker and color calls, so the prefab and bar
        // match the saved age on load.
        CheckAxolotlExperience();
        UpdateCurrentSticker();
        UpdateEvoColor(StickerController.instance.GetStickerByColor(AxolotlID));
	}
    void OnDestroy()
    {
        AxolotlEvolution.ExpChange -= CheckEvolution;
        PetInput.TapInput -= TapEvolveBaby;
    }
    public void CheckAxolotlExperience()
    {
        CheckEvolution(0);
        SetEvolutionStage();
        UpdateEvoBar();
    }
    /// <summary>
    /// The exp argument is ignored; the check always reads the stored experienceValue.
    /// </summary>
    public void CheckEvolution(float exp)
    {
        
        UpdateEvoBar();
        if (currentAge != eAxolotlAge.FREE)
        {
            //not free 
            if (experienceValue >= experienceNedded[(int)currentAge])
            {
                // At the threshold, this handler unsubscribes itself so later experience changes
                // don't re-enable the button; EvolveEvent subscribes it again after the age rises.
                canAdd = false;
                AxolotlEvolution.ExpChange -= CheckEvolution;
            }
            else
            {
                canAdd = true;
                PetInput.TapInput -= TapEvolve;
            }
            // The egg is left out because hatching is driven by taps in TapEvolveBaby, not by the
            // evolve button.
            if (currentAge != eAxolotlAge.EGG && experienceValue >= experienceNedded[(int)currentAge])
            {
                evolutionButton.interactable = true;
                evolutionButtonParticles.SetActive(true);
                evolveArrow.SetActive(true);
                CanvasManager.instance.EnableActivitiesUI(false);
            }

        }
    }
    /// <summary>
    /// Enters evolve mode: the button is hidden, running activities and sad or hungry visuals are
    /// cleared, the pet is centered with dark step markers shown, and taps are routed to TapEvolve.
    /// </summary>
    public void SetEvolutionState()
    {
        isEvolving = true;
        CameraDrag.Locked = true;
        MiniGameMenu.canOpen = false;
        evolutionButton.interactable = false;
        evolutionButtonParticles.SetActive(false);
        evolveArrow.SetActive(false);
        CanvasManager.instance.HideMenuEvo(false);
        evoBacklight.SetActive(true);
        
        // CancelActivities uses the FinishEvents variants where available, so canOpen stays false
        // while evolving.
        CancelActivities();
        
        CancelOtherAnimations();

        SpriteController.instance.ChangeAnimationTo("Evolve", true);
        SpriteController.instance.ChangeAnimationTo("Evolve 0", true);
        PetBehaviour.instance.CallCenterAxolotl();
        TurnOnDarkEvolveSteps();

        PetInput.TapInput += TapEvolve;

        GetComponent<AudioSource>().Play();
        evolutionSnap.TransitionTo(.5f);

        // During the first tutorial, the tap-evolution step is shown and cleaning is ended through
        // Finish.
        if(!PlayerPrefs.HasKey(TutorialManager.firstTutorialKey))
        {
            firstTutRef.PlayStep(eTutorialStep.TAP_EVOLUTION);
            CleanBehaviour.instance.Finish();
        }
        if (OnAvatarMode != null)
            OnAvatarMode();
        if (currentAge != eAxolotlAge.ADULT)
            CameraDrag.Locked = true;
    }
    void CancelOtherAnimations()
    {
        SpriteController.instance.ChangeAnimationTo("Sad", false);
        SpriteController.instance.ChangeAnimationTo("Hungry", false);
        HungerTimer.instance.EnableHungerParticles(currentAge, false);
        CleanBehaviour.instance.showerhead.TurnOnDirt(currentAge, false);
    }
    public void EvolveEvent()
    {
        evolutionButton.interactable = false;
        evolutionButtonParticles.SetActive(false);
        evolveArrow.SetActive(false);
        // Balances the unsubscribe that CheckEvolution made when the threshold was reached.
        AxolotlEvolution.ExpChange += CheckEvolution;
        
        TurnOffEvolveSteps();
        CanvasManager.instance.HideMenuEvo(true);
        // The age rises only while its integer value differs from the prefab count.
        if ((int)currentAge != axolotlPrefabs.Length)
            currentAge = currentAge + 1;

        if(OnEvolution != null)
            OnEvolution(currentAge);
         
        SetEvolutionStage();
        UpdateEvoBar();
        if(currentAge == eAxolotlAge.ADULT)
        {
            AxolotlSkinPrefs.SetRandomPatternID();
            // Toggling this object off and on makes Unity run OnDisable and OnEnable again on it
            // and its children after the new adult pattern is set.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
            CanvasManager.instance.OpenBook(true);
            CanvasManager.instance.OpenAxolog();
            
        }
        else
        {
            if (!PlayerPrefs.HasKey("FIRST_TUTORIAL_"))
                firstTutRef.PlayStep(eTutorialStep.SHOW_CHILD);
        }

        // The new age starts below its threshold, so adding is allowed again and TapEvolve is
        // detached until the next SetEvolutionState.
        canAdd = true;
        
        PetInput.TapInput -= TapEvolve;
        CanvasManager.instance.EnableActivitiesUI(true);
        CameraDrag.Locked = false;
        isEvolving = false;
    }

    void CancelActivities()
    {
        lovBehRef.FinishEvents();
        hungBehRef.Finish();
        CleanBehaviour.instance.FinishEvents();
    }

    /// <summary>
    /// Progress is measured from the previous age's threshold. At age value 1 with the standard
    /// table and 12.5 experience, (12.5-5)*100 = 750, the gap is 20-5 = 15, and 750/15/100 = 0.5.
    /// For the egg, 2.5 of 5 also gives 0.5. The *100 and /100 cancel out.
    /// </summary>
    void UpdateEvoBar()
    {
        evoBarFill.fillAmount = 0;
        evoBarSlider.value = 0;
        float currentExp;
        float expNeeded;
        if (currentAge == eAxolotlAge.EGG)
        {
            currentExp = (experienceValue) * 100f;
            expNeeded = experienceNedded[(int)currentAge];
        }
        else
        {
            currentExp = (experienceValue - experienceNedded[(int)currentAge-1]) * 100f;
            expNeeded = experienceNedded[(int)currentAge] - experienceNedded[(int)currentAge-1];
        }

        evoBarFill.fillAmount = (currentExp / expNeeded) / 100f;
        evoBarSlider.value = (currentExp / expNeeded) / 100f;
    }

    eAxolType AxolotlID
    { 
        get
        {
            return AxolotlEvolution.GetAxolotlIdentifier();
        } 
    }
    public void UpdateEvoColor(eSticker type)
    {
    }
    public void CallColorBreak()
    {
        evoStrongestAnimator.SetInteger("CrackCount", 0);
        evoStrongestAnimator.SetTrigger("Loss");
    }
    /// <summary>
    /// Copies the current skin's emoji sprites and body color onto the evolution badge images.
    /// </summary>
    public void UpdateCurrentSticker()
    {
        evoStrongestBackImage.sprite = Skinner.instance.GetCurrentAxolotl().emojiBack;
        evoStrongestImage.sprite = Skinner.instance.GetCurrentAxolotl().emoji;
        evoStrongestImage.color = Skinner.instance.GetCurrentAxolotl().bodyColor;
    }
    /// <summary>
    /// Sets up visuals and input for the stored age and allows the mini-game menu again; FREE shows
    /// no prefab and only sets freedomReady.
    /// </summary>
    public void SetEvolutionStage()
    {
        MiniGameMenu.canOpen = true;
        switch (currentAge)
        {
            case eAxolotlAge.EGG:
                EnablePrefab(currentAge);
                CanvasManager.instance.InteractableButtons(false);
                timesTapped = 0;
                PetBehaviour.instance.CallCenterAxolotl();
                // Taps on the egg now feed TapEvolveBaby; the BABY case removes that handler once
                // hatched.
                PetInput.TapInput += TapEvolveBaby;
                break;
            case eAxolotlAge.BABY:
                EnablePrefab(currentAge);
                CanvasManager.instance.InteractableButtons(true);
                timesTapped = 0;
                PetInput.TapInput -= TapEvolveBaby;
                PetBehaviour.instance.CallCenterAxolotl();
                //turn off ableToAnimEvo
                ableToAnimEvo = false;
                break;
            case eAxolotlAge.CHILD:
                EnablePrefab(currentAge);
                timesTapped = 0;
                CanvasManager.instance.InteractableButtons(true);
                PetBehaviour.instance.CallCenterAxolotl();
                break;
            case eAxolotlAge.ADULT:
                EnablePrefab(currentAge);
                timesTapped = 0;
                CanvasManager.instance.InteractableButtons(true);
                // The adult moves toward the scene center point instead of being snapped there.
                PetBehaviour.instance.CallTargetMovement(bfdCenterTransform.position);
                break;
            case eAxolotlAge.FREE:
                Debug.Log("TIME TO FREE AXOLOTL");
                freedomReady = true;
                CanvasManager.instance.InteractableButtons(false);
                break;
        }
    }

    /// <summary>
    /// Restarts the pet as an egg with a new random identifier, zero experience, reset stats and
    /// the egg tap handler attached.
    /// </summary>
    public void SetBabyStage()
    {
        currentAge = eAxolotlAge.EGG;
        AxolotlEvolution.SetRamdomAxolotlIdentifier();
        EnablePrefab(currentAge);
        AxolotlEvolution.SetExp(0);
        AxolotlEvolution.SetAge(eAxolotlAge.EGG);
        AxolotlStats.ResetAllStats();
        CanvasManager.instance.InteractableButtons(false);
         
        PetInput.TapInput -= TapEvolve;
        PetInput.TapInput += TapEvolveBaby;
        timesTapped = 0;
        TurnOnDarkEvolveSteps();

    }
    /// <summary>
    /// The parent is turned off and back on around the sibling move, and the chosen prefab is
    /// placed first among its siblings before it is activated.
    /// </summary>
    void EnablePrefab(eAxolotlAge currAge)
    {
        DisableAllPrefabs();
        axolotlPrefabs[(int)currAge].transform.parent.gameObject.SetActive(false);
        axolotlPrefabs[(int)currAge].transform.SetSiblingIndex(0);
        axolotlPrefabs[(int)currAge].transform.parent.gameObject.SetActive(true);
        axolotlPrefabs[(int)currAge].SetActive(true);
        if (currAge == eAxolotlAge.EGG)
        {
            Debug.Log(Skinner.instance.GetCurrentAxolotl());
            EggRenderer.sprite = Skinner.instance.GetCurrentAxolotl().egg;
            EggRenderer.material = Skinner.instance.GetCurrentAxolotl().colorMaterial;
        }

        // Only x and y come from the center point; the object's own z is kept.
        gameObject.transform.position = new Vector3(bfdCenterTransform.position.x, bfdCenterTransform.position.y, gameObject.transform.position.z);
    }

    void DisableAllPrefabs()
    {
        evoBarFill.fillAmount = 0;
        for (int i = 0; i < axolotlPrefabs.Length; i++)
        {
            axolotlPrefabs[i].SetActive(false);
        }
    }
    void Update()
    {
        
    }
    void TapEvolveBaby(UnityEngine.EventSystems.PointerEventData data)
    {
        // ableToAnimEvo blocks further taps once hatching has started, so WaitForBFD starts only
        // once per egg.
        if (!ableToAnimEvo)
        {
            AudioManager.instance.PlaySound(eSoundClips.burbuja3);
            MiniGameMenu.canOpen = false;
            evolutionButton.interactable = false;
            evolutionButtonParticles.SetActive(false);
            evolveArrow.SetActive(false);
            Vector3 particlePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane + 5));
            ParticleEmitterController.instance.EmmitAtPosition(ParticleEmitterController.eParticleType.EggTap, particlePos, 1, true);
            SpriteController.instance.ChangeAnimationTo("Egg Tap");
            // With the tutorial egg threshold of 5, the egg needs ten taps to hatch.
            AxolotlEvolution.AddExp(.5f);

            // Step markers light one per tap, indexed by the count before incrementing; taps past
            // the array's length still add experience.
            if (timesTapped < evolutionSteps.Length)
            {
                evolutionSteps[timesTapped].SetActive(true);
                evolutionStepsDark[timesTapped].SetActive(false);
            }
            timesTapped++;
            if (experienceValue >= experienceNedded[(int)currentAge])
            {
                StartCoroutine(WaitForBFD());
                evoBacklight.SetActive(false);
                ableToAnimEvo = true;
                TurnOffDarkEvolveSteps();
            }
        }
    }
    void TapEvolve(UnityEngine.EventSystems.PointerEventData data)
    {
        AudioManager.instance.PlaySound(eSoundClips.burbuja3);
        MiniGameMenu.canOpen = false;
        timesTapped++;
        Vector3 particlePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane + 4.6f));
        ParticleEmitterController.instance.EmmitAtPosition(ParticleEmitterController.eParticleType.EggTap, particlePos, 1, true);
        // timesTapped has already been incremented here, so step index timesTapped - 1 lights the
        // first marker on the first tap.
        if (timesTapped <= evolutionSteps.Length)
        {
            evolutionSteps[timesTapped - 1].SetActive(true);
            evolutionStepsDark[timesTapped - 1].SetActive(false);
        }
        // Equality rather than >= means taps after the tenth do not start the sequence again.
        if (timesTapped == 10)
        {
            StartCoroutine(WaitForBFD());
            if(!PlayerPrefs.HasKey(TutorialManager.firstTutorialKey))
            {
                FirstTutorial.instance.PlayStep(eTutorialStep.DISABLE_TAP_TUTORIAL);
            }
        }
    }

    public IEnumerator WaitForBFD()
    {
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(BFDEvent());
    }

    void TurnOffEvolveSteps()
    {
        for (int i = 0; i < evolutionSteps.Length; i++)
        {
            evolutionSteps[i].SetActive(false);
        }
    }
    void TurnOnDarkEvolveSteps()
    {
        for (int i = 0; i < evolutionStepsDark.Length; i++)
        {
            evolutionStepsDark[i].SetActive(true);
        }
    }
    void TurnOffDarkEvolveSteps()
    {
        for (int i = 0; i < evolutionStepsDark.Length; i++)
        {
            evolutionStepsDark[i].SetActive(false);
        }
    }
    /// <summary>
    /// The analytics event name joins the age name with the SerpentPath total.
    /// </summary>
    IEnumerator BFDEvent()
    {

        Analytics.CustomEvent(currentAge.ToString() + SerpentPath.GetTotalPath().ToString());
        GetComponent<AudioSource>().Stop();
        closedBookSnap.TransitionTo(.5f);
        evoBacklight.SetActive(false);
        SpriteController.instance.ChangeAnimationTo("Evolve", false);
        SpriteController.instance.ChangeAnimationTo("Evolve 0", false);

        // For a non-adult, the evolution overlay plays for 1 s plus 1.3 s, which with WaitForBFD's
        // 0.1 s is 2.4 s from the last tap to EvolveEvent.
        if (currentAge != eAxolotlAge.ADULT)
        {
            PetBehaviour.instance.CallCenterAxolotl();
            CameraDrag.Locked = true;

            if (currentAge == eAxolotlAge.CHILD)
                ColorDataController.UnlockAdultColor(AxolotlEvolution.GetAxolotlIdentifier());
            BFD.SetActive(true);
            // The overlay background follows the pet horizontally but keeps its own y and z.
            bfdBackground.position = new Vector3(PetBehaviour.instance.gameObject.transform.position.x, bfdBackground.position.y, bfdBackground.position.z);
            bfdParticle.SetActive(true);
            ProgressBar();
            yield return new WaitForSeconds(1f);
            AudioManager.instance.PlaySound(eSoundClips.burbujasTrepando);

            yield return new WaitForSeconds(1.3f);

            EvolveEvent();
        }
        else
        {  
            // An adult does not evolve further; the release object is shown instead.
            TurnOffEvolveSteps();
            CameraDrag.Locked = true;
            releaseObj.SetActive(true);
            canAdd = true;
        }
    }
    void ProgressBar()
    {
        UpdateFillProgressBar();
        for (int i = 0; i < axolotlfaceProgressBar.Length; i++)
        {
            axolotlfaceProgressBar[i].color = Skinner.instance.GetCurrentAxolotl().bodyColor;
        }
    }

    /// <summary>
    /// Each age maps to a fixed fill fraction of the overlay bar; FREE leaves the bar as it was.
    /// </summary>
    void UpdateFillProgressBar()
    {
        Debug.Log(currentAge);
        switch (currentAge)
        {
            case eAxolotlAge.EGG:
                progressBar.fillAmount = 0.185f;
                Debug.Log("BABY");
                break;
            case eAxolotlAge.BABY:
                progressBar.fillAmount = 0.455f;
                Debug.Log("BABY");
                break;
            case eAxolotlAge.CHILD:
                progressBar.fillAmount = 0.722f;
                Debug.Log("CHILD");
                break;
            case eAxolotlAge.ADULT:
                progressBar.fillAmount = 1;
                Debug.Log("ADULT");
                break;
        }
    }
}
