/*
 * Shows a timed bonus object (SceneCatObject) whose next appearance is saved through DateEvents
 * and set 12 hours ahead, using UnbiasedTime. When the app resumes, CheckGoldenCatSpawn sets the
 * first schedule if none exists, or shows the object once the saved time has passed. The first
 * GiveReward starts a 7-second rush and sets the next schedule, and FixedUpdate hides the object
 * when the rush ends. Each GiveReward also lowers RewardCount and hides the object at zero.
 */
using System;
using UnityEngine;

public class FlyingAd : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            CheckGoldenCatSpawn();
        }
    }

    void RoomUnloadedDisable(int RoomLoaded)
    {
        DisableCat();
    }

    public float TapTimeFinish;
    public GameObject SceneCatObject;

    private float	GoldenCatDuration = 7f;
    private bool	OnRush;
    public int		RewardCount =  150;

    private string	GoldenCatKey = "NEXTFLYINGAD";

    void FixedUpdate () {

        // TapTimeFinish is measured in Time.timeSinceLevelLoad, which restarts at each scene load.
        if(OnRush && TapTimeFinish < Time.timeSinceLevelLoad)
        {
            OnRush = false;

            DisableCat();
        }
		
	}
    void CheckGoldenCatSpawn()
    {
        // A MinValue date counts as having no schedule: a new one is set and nothing is shown this
        // time.
        if(DateEvents.GetDate(GoldenCatKey) == DateTime.MinValue)
        {
            ScheduleNextGoldenCat();
        }
        else if(!SceneCatObject.activeInHierarchy)
        {
            if (DateEvents.GetDate(GoldenCatKey) < UnbiasedTime.Instance.Now())
            {
                // The reward count is reset to 150 each time the object appears.
                RewardCount = 150;
                EnableCat();
            }
        }
    }

    void EnableCat()
    {
        OnRush = false;
        SceneCatObject.SetActive(true);
    }
    void DisableCat()
    {
        SceneCatObject.SetActive(false);
    }

    void ScheduleNextGoldenCat()
    {
        DateEvents.UpdateDatePair(GoldenCatKey, UnbiasedTime.Instance.Now().AddHours(12));
    }

    public void GiveReward()
    {
        if(!OnRush)
        {
            ScheduleNextGoldenCat();
            OnRush = true;
            TapTimeFinish = Time.timeSinceLevelLoad + GoldenCatDuration;
        }

        // At the starting 150, the 150th call hides the object, unless the 7-second rush has
        // already hidden it.
        RewardCount--;

        if(RewardCount <= 0)
        {
            DisableCat();
        }
    }

    void GiveSingleReward()
    {
        Inventory.AddCoins(1);
        AudioManager.instance.PlaySound(eSoundClips.monedas);
    }
}
