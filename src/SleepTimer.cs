/*
 * Drains SleepBehaviour.sleepValue in a coroutine by 0.1 every 0.1 seconds, about one point a
 * second. It shows a happy face while the value lasts and a sad one at 0. Time away while paused
 * costs a single fixed step.
 */
using UnityEngine;
using System.Collections;
using System;

public class SleepTimer : MonoBehaviour {


    private IEnumerator sleepRoutine;

    void Start()
    {
        SongOfTime.OnResume += SubstractOnReturn;
        SubstractOnReturn(DateTime.Now);
        CheckStatus();
    }

    void OnDestroy()
    {
        SongOfTime.OnResume -= SubstractOnReturn;
    }

    void CheckStatus()
    {
        StartSleepLoop();
    }

    public void StartSleepLoop()
    {
        if (sleepRoutine != null)
            StopCoroutine(sleepRoutine);
        sleepRoutine = SetSleepTimer();
        StartCoroutine(sleepRoutine);
    }

    private IEnumerator SetSleepTimer()
    {
        // The loop ends as soon as the value reaches 0 or below, and AddTime does not restart it.
        while(SleepBehaviour.sleepValue > 0)
        {
            SleepBehaviour.sleepValue -= 0.1f;  
            SpriteController.instance.UpdateFace(ePetState.happy, true);
            yield return new WaitForSeconds(0.1f);
        }
        if (SleepBehaviour.sleepValue <= 0)
        {
            SpriteController.instance.UpdateFace(ePetState.sad, true);
        }
    }

    private void SubstractOnReturn(DateTime ReturnDate)
    {
        if (SongOfTime.pauseDate == DateTime.MinValue) return;
        if ((ReturnDate - SongOfTime.pauseDate).TotalSeconds > 0)
        {
            // Only one step of the sleep statLoss, 0.1, is taken per return however long the pause
            // was, and the value is floored at 0.
            SleepBehaviour.sleepValue -= AxolotlStats.statLoss[(int)eAxolotlStat.SLEEP];
            if (SleepBehaviour.sleepValue < 0)
            {
                SleepBehaviour.sleepValue = 0;
            }
        }
    }

    public void RestartTimer()
    {       
        StartSleepLoop();
    }

    public void AddTime()
    {
        SleepBehaviour.sleepValue += 5f;
    }

    public void SubstractTime()
    {
        SleepBehaviour.sleepValue = 0;
    }
}
