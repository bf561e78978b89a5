/*
 * Toggles sleep. Trigger starts sleeping when the pet is awake and calls Finish otherwise. While
 * sleeping, GiveSleep raises the SLEEP stat by sleepGain every sleepTick seconds, capped at 100.
 * GiveSleepExp waits twice sleepTick, then spawns experience particles with AddSleepExp as their
 * callback. Finish stops every coroutine, clears isSleeping, hides the night light and restarts
 * sleepTimer's loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;

public class SleepBehaviour : MonoBehaviour {

    /// <summary>
    /// Holds no value of its own; it reads and writes the SLEEP stat in AxolotlStats.
    /// </summary>
    public static float sleepValue {
        get { return AxolotlStats.GetStat(eAxolotlStat.SLEEP); }
        set { AxolotlStats.SetStat(eAxolotlStat.SLEEP, value); }
    }

    public static SleepBehaviour instance;

    public bool isSleeping;
    public PetBehaviour pet;

    public SleepTimer sleepTimer;

    public Transform floorPos;

    public UnityEvent onTriggerSleepEvent;
    public UnityEvent onFinishSleepEvent;

    public GameObject nightLight;

    public Transform target;

    public int subTutorialStep;
    public float sleepGain = 1f;
    /// <summary>
    /// Seconds per gain. With a gain of 1, going from 50 to 100 takes 50 ticks, which is 30
    /// minutes.
    /// </summary>
    public float sleepTick = 36f;

    private void Start() {
        instance = this;
    }

    public void Trigger() {

        if (!isSleeping) {
            Sleep();
            nightLight.SetActive(true);
            if (onTriggerSleepEvent != null) {
                onTriggerSleepEvent.Invoke();
            }

            SpriteController.instance.ChangeAnimationTo("Sleep", true);
        } else {
            Finish();
        }
    }

    public void Finish() {
        if (onFinishSleepEvent != null) {
            onFinishSleepEvent.Invoke();
        }
        nightLight.SetActive(false);
        isSleeping = false;
        StopAllCoroutines();
        sleepTimer.StartSleepLoop();

        SpriteController.instance.ChangeAnimationTo("Sleep", false);
    }

    private void Update() {

    }

    void ChangePos() {
        PetBehaviour.newPos = floorPos.position;
        isSleeping = true;
    }

    public void Sleep() {
        isSleeping = true;
        StartCoroutine(GiveSleep());
        StartCoroutine(GiveSleepExp());
        StartCoroutine(PopSleepStickers());
    }

    /// <summary>
    /// Waits 1.5 s ten times, about 15 s in total, and does nothing else.
    /// </summary>
    public IEnumerator PopSleepStickers() {
        for (int i = 0; i < 10; i++) {
            yield return new WaitForSeconds(1.5f);
        }
    }

    public IEnumerator GiveSleep() {
        while (isSleeping) {
            // A step that would reach or pass 100 sets exactly 100; for example, 99.5 plus 1
            // becomes 100.
            if ((sleepValue + sleepGain) < 100) {
                sleepValue += sleepGain;
            } else {
                sleepValue = 100;
            }
            yield return new WaitForSeconds(sleepTick);
        }
    }

    public IEnumerator GiveSleepExp() {
        while (isSleeping) {
            // With the defaults this is 72 s. isSleeping is checked again after the wait so a
            // woken pet gets no particles.
            yield return new WaitForSeconds(sleepTick * 2f);
            if (isSleeping) {
                ParticleManager.instance.SpawnBunch(4, PetBehaviour.instance.transform.position, ParticleManager.instance.ParticleSprites[0], eParticleTarget.expBar, ParticleManager.instance.particleColors[3],0.1f,null, AddSleepExp);
            }

            // Counts experience intervals only while the first-tutorial key is absent.
            if (!PlayerPrefs.HasKey("FIRST_TUTORIAL_")) {
                subTutorialStep++;
            }
        }
    }

    void AddSleepExp() {
        AxolotlEvolution.AddExp(0.2f);
    }
}
