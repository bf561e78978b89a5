/*
 * Tracks hunger from a start time saved under HungerTimeStart: full for 300 seconds, then falling
 * linearly to 0 over 3300 seconds. A coroutine rewrites HungerBehaviour.hungerValue every two
 * seconds from UnbiasedTime. Feeding, presets and emptying all move the saved start time and
 * restart that coroutine. Once more than an hour has elapsed, the coroutine switches the pet to
 * its hungry animation and age-specific particles.
 */
using UnityEngine;
using System.Collections;
using System;
public class HungerTimer : MonoBehaviour {

	public static HungerTimer instance;

	public static int totalTimeWithCooldown = 60 * 60;

	public static string timerString = "HungerTimeStart";

	public float timeLeft = 0;

    public GameObject[] hungerParticles;

    private IEnumerator hungerRoutine;

	private DateTime startCooldown;
	private DateTime endCooldown;
	private int cooldownseconds = 300;
	private int totalTimeWithoutCoolDown = 3600 - 300;

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        SongOfTime.OnResume += SubstractHungerOnReturn;
        SubstractHungerOnReturn(DateTime.Now);
        CheckStatus();
    }

    void OnDestroy()
    {
        SongOfTime.OnResume -= SubstractHungerOnReturn;
    }

    void CheckStatus()
    {
        StartHungerLoop();
    }   

    public void StartHungerLoop()
    {
        // Stopping the previous coroutine keeps a single writer of hungerValue, and every change
        // to the start time relies on this restart to take effect.
        if (hungerRoutine != null)
            StopCoroutine(hungerRoutine);
        hungerRoutine = SetHungerTimer();
        StartCoroutine(hungerRoutine);
    }

    public IEnumerator SetHungerTimer()
    {

        bool isBeingHungry = false;

		while((UnbiasedTime.Instance.Now() - DateEvents.GetDate("HungerTimeStart")).TotalSeconds <= totalTimeWithCooldown)
        {
			int totalSeconds = (int)(UnbiasedTime.Instance.Now() - DateEvents.GetDate("HungerTimeStart")).TotalSeconds;

			//Check for idle animation
			if (!isBeingHungry)
            {
                SpriteController.instance.ChangeAnimationTo("Hungry", false);
                isBeingHungry = true;
            }
            if(totalSeconds <= cooldownseconds)
            {
				HungerBehaviour.hungerValue = 100f;
			}
            else
            {
                float drainedSeconds = Mathf.Clamp(totalSeconds - cooldownseconds, 0, totalTimeWithoutCoolDown);
				// Example: 600 seconds since start leaves 300 drained seconds, giving about 90.9.
				HungerBehaviour.hungerValue = 100f - (drainedSeconds / totalTimeWithoutCoolDown) * 100f;
            }
			yield return new WaitForSeconds(2);
        }
            

        yield return null;

        // The empty state shows only when the first tutorial's key is saved and the pet is not
        // evolving. Otherwise hungerValue keeps whatever it last held.
        if (PlayerPrefs.HasKey(TutorialManager.firstTutorialKey) && !ExperienceBehaviour.instance.isEvolving)
        {
            SpriteController.instance.ChangeAnimationTo("Happy", false);
            SpriteController.instance.ChangeAnimationTo("Hungry", true);
            EnableHungerParticles(ExperienceBehaviour.currentAge, true);
            HungerBehaviour.hungerValue = 0;
        }
    }

    private void SubstractHungerOnReturn(DateTime ReturnDate)
    {
        StartHungerLoop();    
    }

    public void EnableHungerParticles(eAxolotlAge age, bool status)
    {
        switch(age)
        {
            case eAxolotlAge.BABY:
                // Particles are indexed by the age's enum value minus one. Ages other than these
                // three change nothing.
                hungerParticles[(int)age - 1].SetActive(status);
                break;
            case eAxolotlAge.CHILD:
                hungerParticles[(int)age - 1].SetActive(status);
                break;
            case eAxolotlAge.ADULT:
                hungerParticles[(int)age - 1].SetActive(status);
                break;
        }
    }

    public void RestartTimer()
    {       
        StartHungerLoop();
    }
    
    public void AddValue(int value = 5)
    {
		int currentSeconds = (int)(UnbiasedTime.Instance.Now() - DateEvents.GetDate("HungerTimeStart")).TotalSeconds;

		int drainedSeconds = Mathf.Clamp(currentSeconds - cooldownseconds, 0, totalTimeWithoutCoolDown);
		// Points become seconds at 3300 / 100 = 33 in integer math. Example: with 1000 drained
		// seconds, adding 18 gives 594, so the start moves to 406 + 300 seconds before now.
		value *= totalTimeWithoutCoolDown / 100;
        // Moves the start time back so the elapsed drain drops by the amount added; a result
        // of no drain left counts as full.
        if (drainedSeconds - value <= 0)
        {
			DateEvents.UpdateDatePair("HungerTimeStart", UnbiasedTime.Instance.Now());
		}
        else
        {
			DateEvents.UpdateDatePair("HungerTimeStart", UnbiasedTime.Instance.Now().AddSeconds(-((drainedSeconds - value) + cooldownseconds)));
		}
		StartHungerLoop();
    }

    public void EmptyTime()
    {
        // MinValue makes the loop see more than an hour elapsed, so it skips straight to the empty
        // handling.
        DateEvents.UpdateDatePair("HungerTimeStart", DateTime.MinValue);

		HungerBehaviour.hungerValue = 0;
		StartHungerLoop();
    }

    public void SetValuePerPercentage(int value = 50) {
		if (value >= 100)
		{
			DateEvents.UpdateDatePair("HungerTimeStart", UnbiasedTime.Instance.Now());
		}
		else {
			// This uses float math: 50 places the start 33 * 50 + 300 = 1950 seconds ago, which
			// the loop reads as 50.
			DateEvents.UpdateDatePair("HungerTimeStart", UnbiasedTime.Instance.Now().AddSeconds(-((((totalTimeWithoutCoolDown / 100f) * (100 - value)) + cooldownseconds))));
		}
		StartHungerLoop();
	}
}
