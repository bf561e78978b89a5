/*
 * Runs the petting interaction. Trigger locks the camera and the mini-game menu, shows a hand that
 * follows the held mouse, and subscribes to PetInput.PointerUpInput so that releasing the pointer
 * calls Finish after 0.5 s. While petting is active, Update tests the hand's position against the
 * mascara layer, and each hit calls GiveLove. GiveLove raises LOVE through loveTimer and spawns
 * experience particles at most once a second. Before the first-tutorial key exists, Finish acts
 * only after love has reached 100 and then advances tutorial steps; once the key exists, Finish
 * always runs FinishEvents. Both paths unsubscribe, unlock the camera and restart loveTimer's
 * loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;

public class LoveBehaviour : MonoBehaviour {

    public static LoveBehaviour instance;
    float lastParticleTriggered;
    /// <summary>
    /// Earliest time for the next experience particle, pushed 1 s ahead at each spawn.
    /// </summary>
    float nextExpSpawnTime;
    /// <summary>
    /// Holds no value of its own; it reads and writes the LOVE stat in AxolotlStats.
    /// </summary>
    public static float loveValue {
        get { return AxolotlStats.GetStat(eAxolotlStat.LOVE); }
        set { AxolotlStats.SetStat(eAxolotlStat.LOVE, value); }
    }
    public LoveTimer loveTimer;
    public GameObject pettingHand;
    public Transform pet;
    public UnityEvent onTriggerLoveEvent;
    public UnityEvent onFinishLoveEvent;
    public CameraDrag drag;
    /// <summary>
    /// The hand ignores the mouse until 0.5 s after StartBehaviour, so it first stays at the spot
    /// EnableHand chose.
    /// </summary>
    private float HandDelay;
    private float partQuantity = 0.2f;
    private float expQuantity = 0.2f;
    /// <summary>
    /// Set only when love reaches 100 before the first-tutorial key exists. Until then, a tutorial
    /// Finish only resets the menu flags and leaves the hand active.
    /// </summary>
    bool endedTutorialLove;
    public PointerEventData data;
    /// <summary>
    /// Cleared by each Trigger, so PET_COMPLIMENT plays at most once per petting session.
    /// </summary>
    bool tutorialStepDone;
    private float nextHitCheckTime;
    private float delay = 1f;
    public LayerMask mascara;
    bool isGivingLove;

    /// <summary>
    /// Only the first instance becomes the singleton; later ones leave it unchanged.
    /// </summary>
    private void Start() {
        if (instance == null) {
            instance = this;
        }
    }

    public void Trigger() {
        MiniGameMenu.canOpen = false;

        // After the tutorial, feeding and cleaning are ended first, so petting does not overlap
        // them.
        if (PlayerPrefs.HasKey(TutorialManager.firstTutorialKey)) {
            HungerBehaviour.instance.Finish();
            CleanBehaviour.instance.Finish();
        }

        isGivingLove = true;
        tutorialStepDone = false;

        if (PlayerPrefs.HasKey(TutorialManager.firstTutorialKey)) {
            PetBehaviour.instance.CallCenterAxolotl(null);
            StartBehaviour();
        } else {
            StartBehaviour();
        }

        // At full love the "No" animation plays, but petting still starts.
        if (loveValue >= 100) {
            SpriteController.instance.ChangeAnimationTo("No");
        }
    }

    public void StartBehaviour() {
        HandDelay = Time.time + 0.5f;
        CameraDrag.Locked = true;
        PetInput.PointerUpInput += StartDisableCoroutine;
        EnableHand();
    }

    public void Finish() {
        if (!PlayerPrefs.HasKey(TutorialManager.firstTutorialKey)) {
            // During the tutorial, releasing the pointer reaches this point, but nothing is torn
            // down until GiveLove has set endedTutorialLove.
            if (endedTutorialLove) {
                if (onFinishLoveEvent != null) {
                    onFinishLoveEvent.Invoke();
                }

                pettingHand.SetActive(false);
                loveTimer.StartLoveLoop();

                StopAllCoroutines();
                PetInput.PointerUpInput -= StartDisableCoroutine;
                isGivingLove = false;
                CameraDrag.Locked = false;
                SpriteController.instance.ChangeAnimationTo("Love", false);

                FirstTutorial.instance.PlayStep(eTutorialStep.PET_FINISH);
                PetBehaviour.instance.StopMoving();
            }
        } else {
            FinishEvents();
        }

        // Blocks the mini-game menu from reopening for 1 s after petting ends.
        MiniGameMenu.lastTick = Time.time + 1f;
        MiniGameMenu.canOpen = true;
    }

    public void FinishEvents() {
        if (onFinishLoveEvent != null) {
            onFinishLoveEvent.Invoke();
        }
        isGivingLove = false;
        pettingHand.SetActive(false);
        loveTimer.StartLoveLoop();

        StopAllCoroutines();
        PetInput.PointerUpInput -= StartDisableCoroutine;

        CameraDrag.Locked = false;
        SpriteController.instance.ChangeAnimationTo("Love", false);
    }

    void Update() {
        if (isGivingLove) {
            if (Time.time > HandDelay && Input.GetMouseButton(0)) {
                // A z of 4 places the hand 4 units in front of the camera.
                pettingHand.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 4));
            }

            // nextHitCheckTime moves forward even on a miss, so hits are tested no more than once
            // per delay (1 s).
            if (Time.time > nextHitCheckTime && Input.GetMouseButton(0)) {
                if (Physics2D.OverlapPoint(pettingHand.transform.position, mascara) != null) {
                    GiveLove();
                }
                nextHitCheckTime = Time.time + delay;
            }
        }
    }

    public void GiveLove() {
        if(!tutorialStepDone && !PlayerPrefs.HasKey(TutorialManager.firstTutorialKey)) {
            FirstTutorial.instance.PlayStep(eTutorialStep.PET_COMPLIMENT);
            tutorialStepDone = true;
        }

        SpriteController.instance.ChangeAnimationTo("Love", true);

        // Below 100, each hit adds 20 during the tutorial and 19 after it.
        if (loveValue < 100f) {
            if (!PlayerPrefs.HasKey(TutorialManager.firstTutorialKey)) {
                loveTimer.AddValue(20);
            } else {
                loveTimer.AddValue(19);
            }

            SpriteController.instance.ChangeAnimationTo("Sad", false);

            // Both branches set expQuantity to 1, so the tutorial state does not change the
            // particle amount.
            if (nextExpSpawnTime < Time.time) {
                nextExpSpawnTime = Time.time + 1f;
                if (!PlayerPrefs.HasKey(TutorialManager.firstTutorialKey)) {
                    expQuantity = 1f;
                    ParticleManager.instance.SpawnExperience(expQuantity);
                } else {
                    expQuantity = 1f;
                    ParticleManager.instance.SpawnExperience(expQuantity);
                }
            }
        } else {
            // At 100 during the tutorial, the flag is set so that Finish performs the full
            // teardown, and then FEED_TUTORIAL plays.
            if (!PlayerPrefs.HasKey(TutorialManager.firstTutorialKey)) {
                endedTutorialLove = true;
                Finish();
                FirstTutorial.instance.PlayStep(eTutorialStep.FEED_TUTORIAL);
            } else {
                loveTimer.AddValue(100);
            }
        }
    }

    void EnableHand() {
        pettingHand.SetActive(true);
        // Starts the hand 0.5 units above the pet.
        pettingHand.transform.position = new Vector3(PetBehaviour.instance.transform.position.x, PetBehaviour.instance.transform.position.y + 0.5f, PetBehaviour.instance.transform.position.z);
    }

    void AddLove() {
        // expQuantity is 1 after any particle spawn in GiveLove.
        AxolotlEvolution.AddExp(expQuantity);
    }

    void StartDisableCoroutine(PointerEventData data) {
        StartCoroutine(DisableHand(data));
    }

    /// <summary>
    /// Finish calls StopAllCoroutines, so a delay still pending at that moment is cancelled.
    /// </summary>
    IEnumerator DisableHand(PointerEventData data) {
        yield return new WaitForSeconds(0.5f);
        Finish();
    }
}
