/*
 * Follows the timer pattern of subscribing to SongOfTime resume and starting a loop in Start. Its
 * handlers change no stat: the resume handler only measures time away from the stored pause date,
 * and AddTime, EmptyTime and AddTotalHappiness have empty bodies.
 */
using UnityEngine;
using System.Collections;
using System;

public class HappinessTimer : MonoBehaviour {

	public static bool readyToEvolve;

	private IEnumerator happyRoutine;

	void Start()
	{
        SongOfTime.OnResume += SubstractHappyOnReturn;
        SubstractHappyOnReturn(DateTime.Now);
        CheckStatus();
    }

    void OnDestroy()
    {
        SongOfTime.OnResume -= SubstractHappyOnReturn;
    }
        
    void CheckStatus()
    {
        StartHappyLoop();
    }

    public void StartHappyLoop()
    {
        if (happyRoutine != null)
            StopCoroutine(happyRoutine);
		// happyRoutine is never assigned, so this passes null to StartCoroutine.
		StartCoroutine(happyRoutine);
    }

    private void AddTotalHappiness(float quantityToAdd)
    {

    }

    private void SubstractHappyOnReturn(DateTime ReturnDate)
    {
        // A MinValue pause date means no pause was ever saved, so no span is measured.
        if(SongOfTime.pauseDate != DateTime.MinValue)
        {
            TimeSpan totalTimeDisabled = ReturnDate - SongOfTime.pauseDate;
            if (totalTimeDisabled.TotalSeconds > 0)
            {
            }
        }
    }

	public void RestartTimer()
	{       
		StartHappyLoop();
	}

	public void AddTime()
	{
    }

	public void EmptyTime()
	{
    }
}
