/*
 * Tracks cleanliness from a saved start time: the value is 100 for the first 300 seconds, then
 * falls linearly to 0 over the next 3300. A coroutine recomputes CleanBehaviour.cleanValue every
 * two seconds from UnbiasedTime. Adding or setting cleanliness moves the saved start time rather
 * than the value, then restarts the coroutine.
 */
using UnityEngine;
using System.Collections;
using System;

public class CleanTimer : MonoBehaviour {

	public static CleanTimer instance;

	public static int totalTimeWithCooldown = 60 * 60;

	public static string timerString = "CleanTimerStart";

	private IEnumerator cleanRoutine;

	private DateTime startCooldown;
	private DateTime endCooldown;
	private int cooldownseconds = 300;
	private int totalTimeWithoutCoolDown = 3600 - 300;

    public ShowerheadBehaviour showerhead;

	void Awake()
	{
		// Only the first instance is kept in the static reference.
		if (instance == null)
		{
			instance = this;
		}
	}

	void Start()
    {
        SongOfTime.OnResume += SubstractCleanOnReturn;
		SubstractCleanOnReturn(DateTime.Now);
		CheckStatus();
    }

    void OnDestroy()
    {
        SongOfTime.OnResume -= SubstractCleanOnReturn;
    }
        
    void CheckStatus()
    {
		StartCleanLoop();
    }

    public void StartCleanLoop()
    {
        // Any running loop is stopped first, so only one coroutine writes cleanValue.
        if (cleanRoutine != null)
            StopCoroutine(cleanRoutine);
        cleanRoutine = SetCleanTimer();
        StartCoroutine(cleanRoutine);
    }

	private IEnumerator SetCleanTimer()
	{
		while ((UnbiasedTime.Instance.Now() - DateEvents.GetDate("CleanTimerStart")).TotalSeconds <= totalTimeWithCooldown)
		{
			int totalSeconds = (int)(UnbiasedTime.Instance.Now() - DateEvents.GetDate("CleanTimerStart")).TotalSeconds;

			if (totalSeconds <= cooldownseconds)
			{
				CleanBehaviour.cleanValue = 100f;
			}
			else
			{
				float drainedSeconds = Mathf.Clamp(totalSeconds - cooldownseconds, 0, totalTimeWithoutCoolDown);
				// Example: 1950 seconds since start gives 1650 drained seconds, so the value is
				// 100 - 1650/3300*100 = 50.
				CleanBehaviour.cleanValue = 100f - (drainedSeconds / totalTimeWithoutCoolDown) * 100f;
			}
			yield return new WaitForSeconds(2);
		}

		yield return null;

        // This is reached once more than an hour has passed since the start. Dirt appears and the
        // value drops to 0 only after the first tutorial and while the pet is not evolving.
        if (PlayerPrefs.HasKey(TutorialManager.firstTutorialKey) && !ExperienceBehaviour.instance.isEvolving)
        {
            showerhead.TurnOnDirt(ExperienceBehaviour.currentAge, true);
            CleanBehaviour.cleanValue = 0;
        }
	}

    private void SubstractCleanOnReturn(DateTime ReturnDate)
    {
        StartCleanLoop();    
    }

	public void RestartTimer()
	{       
		StartCleanLoop();
	}

	public void AddValue(int value = 5)
    {
		int currentSeconds = (int)(UnbiasedTime.Instance.Now() - DateEvents.GetDate("CleanTimerStart")).TotalSeconds;

		int drainedSeconds = Mathf.Clamp(currentSeconds - cooldownseconds, 0, totalTimeWithoutCoolDown);
		// Integer division makes the factor 33 seconds per point, so the default 5 removes 165
		// seconds of drain.
		value *= totalTimeWithoutCoolDown / 100;
		// If no drain remains, the start is reset to now and the stat is full.
		if (drainedSeconds - value <= 0)
		{
			DateEvents.UpdateDatePair("CleanTimerStart", UnbiasedTime.Instance.Now());
		}
		else
		{
			DateEvents.UpdateDatePair("CleanTimerStart", UnbiasedTime.Instance.Now().AddSeconds(-((drainedSeconds - value) + cooldownseconds)));
		}
		StartCleanLoop();
    }

    public void SetValuePerPercentage(int value = 50)
    {
		if (value >= 100)
		{
			DateEvents.UpdateDatePair("CleanTimerStart", UnbiasedTime.Instance.Now());
		}
		else
		{
			DateEvents.UpdateDatePair("CleanTimerStart", UnbiasedTime.Instance.Now().AddSeconds(-((((totalTimeWithoutCoolDown / 100f) * (100 - value)) + cooldownseconds))));
		}
		StartCleanLoop();
    }

	public void EmptyTime()
	{
		// A start at DateTime.MinValue puts the elapsed time far beyond an hour, so the restarted
		// loop goes straight to its empty branch.
		DateEvents.UpdateDatePair("CleanTimerStart", DateTime.MinValue);
		CleanBehaviour.cleanValue = 0;
		StartCleanLoop();
    }
}
