/*
 * Drains FunBehaviour.funValue by 0.1 every 0.1 seconds until it reaches 0. On resume it subtracts
 * one point for each second since the saved pause date. AddTime and EmptyTime instead write the
 * PlayerPrefs stat chosen by the stat field through AxolotlStats.
 */
using UnityEngine;
using System.Collections;
using System;

public class Timer : MonoBehaviour {


	eAxolotlStat stat;

	private IEnumerator funRoutine;

	void Start()
	{
        SongOfTime.OnResume += SubstractFunOnReturn;
		// At start this also charges the time since the last quit, since SongOfTime saves the
		// pause date on quit.
		SubstractFunOnReturn(DateTime.Now);
		CheckStatus();
	}

	void CheckStatus()
	{
        StartFunLoop();
    }

	public void StartFunLoop()
	{
		if (funRoutine != null)
			StopCoroutine(funRoutine);
		funRoutine = SetFunTimer();
		StartCoroutine(funRoutine);
    }

	private IEnumerator SetFunTimer()
	{
        while(FunBehaviour.funValue > 0)
        {
            if (FunBehaviour.funValue > 0)
            {
                FunBehaviour.funValue -= 0.1f;
                SpriteController.instance.UpdateFace(ePetState.happy, true);
            }
            else                    
            {
                FunBehaviour.funValue = 0;                
            }
            yield return new WaitForSeconds(0.1f);            
        }
        if (FunBehaviour.funValue <= 0)
        {
            SpriteController.instance.UpdateFace(ePetState.sad, true);
        }
    }

	private void SubstractFunOnReturn(DateTime ReturnDate)
	{
        if(SongOfTime.pauseDate != DateTime.MinValue)
        {
            TimeSpan totalTimeDisabled = ReturnDate - SongOfTime.pauseDate;
            if (totalTimeDisabled.TotalSeconds > 0)
            {
                // Example: 90 seconds away takes 90 points off funValue.
                FunBehaviour.funValue -= (float)totalTimeDisabled.TotalSeconds;
            }
        }
	}
		
	public void RestartTimer()
	{       
		StartFunLoop();
	}

	public void AddTime()
	{
		// SetStat clamps the result, so adding 5 to 98 stores 100.
		AxolotlStats.SetStat(stat, AxolotlStats.GetStat(stat) + 5);
    }

	public void EmptyTime()
	{
		AxolotlStats.SetStat(stat, 0);
    }
}
