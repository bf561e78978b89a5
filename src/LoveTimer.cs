/*
 * Tracks love from a start time saved under LoveTimerStart: 100 for 300 seconds, then a linear
 * fall to 0 over 3300 seconds. A coroutine writes LoveBehaviour.loveValue every two seconds from
 * UnbiasedTime. AddValue, SetValuePerPercentage and EmptyTime change the stat only by moving the
 * saved start time and restarting that coroutine.
 */
using UnityEngine;
using System.Collections;
using System;

public class LoveTimer : MonoBehaviour
{

	public static LoveTimer instance;

	public static int totalTimeWithCooldown = 60 * 60;

	public static string timerString = "LoveTimerStart";

	private IEnumerator loveRoutine;

	private DateTime startCooldown;
	private DateTime endCooldown;
	private int cooldownseconds = 300;
	private int totalTimeWithoutCoolDown = 3600 - 300;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	void Start()
    {
        SongOfTime.OnResume += SubstractLoveOnReturn;
		// The handler does not use the return date; it only restarts the loop.
		SubstractLoveOnReturn(UnbiasedTime.Instance.Now());
		CheckStatus();
    }

    void OnDestroy()
    {
        SongOfTime.OnResume -= SubstractLoveOnReturn;
    }
        
    void CheckStatus()
    {
		StartLoveLoop();
    }

    public void StartLoveLoop()
    {
        // Restarting rather than adding a coroutine keeps a single writer of loveValue.
        if (loveRoutine != null)
            StopCoroutine(loveRoutine);
        loveRoutine = SetLoveTimer();
        StartCoroutine(loveRoutine);
    }

	private IEnumerator SetLoveTimer()
	{
		bool isBeingHappy = false;

		while ((UnbiasedTime.Instance.Now() - DateEvents.GetDate("LoveTimerStart")).TotalSeconds <= totalTimeWithCooldown)
		{
			int totalSeconds = (int)(UnbiasedTime.Instance.Now() - DateEvents.GetDate("LoveTimerStart")).TotalSeconds;

			//Check for idle animation
			if (!isBeingHappy)
			{
				// Switches the Sad animation off once, on the loop's first pass.
				SpriteController.instance.ChangeAnimationTo("Sad", false);
				isBeingHappy = true;
			}
			if (totalSeconds <= cooldownseconds)
			{
				LoveBehaviour.loveValue = 100f;
			}
			else
			{
				float drainedSeconds = Mathf.Clamp(totalSeconds - cooldownseconds, 0, totalTimeWithoutCoolDown);
				// Example: 3000 seconds since start gives 2700 drained, so love is about 18.2.
				LoveBehaviour.loveValue = 100f - (drainedSeconds / totalTimeWithoutCoolDown) * 100f;
			}
			yield return new WaitForSeconds(2);
		}


		yield return null;


		// After more than an hour has elapsed, the sad state shows only once the first tutorial is
		// saved and the pet is not evolving.
		if (PlayerPrefs.HasKey(TutorialManager.firstTutorialKey) && !ExperienceBehaviour.instance.isEvolving)
        {
            SpriteController.instance.ChangeAnimationTo("Sad", true);
            SpriteController.instance.ChangeAnimationTo("Happy", false);
            LoveBehaviour.loveValue = 0;
        }
	}

    private void SubstractLoveOnReturn(DateTime ReturnDate)
    {
        StartLoveLoop();    
    }
        
	public void RestartTimer()
	{       
		StartLoveLoop();
	}

	public void AddValue(int value = 5)
    {
		int currentSeconds = (int)(UnbiasedTime.Instance.Now() - DateEvents.GetDate("LoveTimerStart")).TotalSeconds;

		int drainedSeconds = Mathf.Clamp(currentSeconds - cooldownseconds, 0, totalTimeWithoutCoolDown);
		// The default 5 points become 5 * 33 = 165 seconds. If the drain is already at or under
		// that, the start resets to now and love is full again.
		value *= totalTimeWithoutCoolDown / 100;
		if (drainedSeconds - value <= 0)
		{
			DateEvents.UpdateDatePair("LoveTimerStart", UnbiasedTime.Instance.Now());
		}
		else
		{
			DateEvents.UpdateDatePair("LoveTimerStart", UnbiasedTime.Instance.Now().AddSeconds(-((drainedSeconds - value) + cooldownseconds)));
		}
		StartLoveLoop();
    }

    public void SetValuePerPercentage(int value = 50)
    {
		if (value >= 100)
		{
			DateEvents.UpdateDatePair("LoveTimerStart", UnbiasedTime.Instance.Now());
		}
		else
		{
			DateEvents.UpdateDatePair("LoveTimerStart", UnbiasedTime.Instance.Now().AddSeconds(-((((totalTimeWithoutCoolDown / 100f) * (100 - value)) + cooldownseconds))));
		}
		StartLoveLoop();
    }
        
    public void EmptyTime()
    {
        DateEvents.UpdateDatePair("LoveTimerStart", DateTime.MinValue);

		LoveBehaviour.loveValue = 0;
		StartLoveLoop();
    }
}
