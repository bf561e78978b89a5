/*
 * Runs a daily timer whose next trigger time is stored through DateEvents. Every 30 seconds of
 * game time, FixedUpdate checks whether that time has passed. If it has, the next trigger is set
 * for 10:00 the following day by UnbiasedTime, a saved counter is incremented, a notified flag is
 * set, and GemDogUI is told to reset its sales and redraw. The notified flag in PlayerPrefs
 * decides whether FixedUpdate shows or hides the daily notification object. GemDogUI clears that
 * flag when it is enabled. Awake publishes this component as the static instance.
 */
using System;
using UnityEngine;
using TMPro;


public class GemDogManager : MonoBehaviour
{
    const string fixeddecimals = "F0";

    const string GemDogKey = "GEMDOG_";
    const string triggerKey = GemDogKey + "SPAWNDATE";
    const string countKey = GemDogKey + "COUNT";
    const string notifiedKey = "GemDogNotified";
    public TextMeshProUGUI TimeLeftLabel;
    public static GemDogManager instance;
    public GemDogUI gemdogUI;

    public static System.DateTime TriggerTime
    {
        get
        {
            return DateEvents.GetDate(triggerKey);
        }
        set
        {
            DateEvents.UpdateDatePair(triggerKey, value);
        }
    }

    private string TimeLeft
    {
        get
        {
            // Whole hours (days counted in) and minutes are shown; a past trigger gives negative
            // numbers.
            TimeSpan remaining = TriggerTime - UnbiasedTime.Instance.Now();
            return (int)remaining.TotalHours + "h " + remaining.Minutes + "m";
        }
    }

    private bool CanTrigger
    {
        get
        {
            return (TriggerTime < UnbiasedTime.Instance.Now());
        }
    }

    private string spawnKey = GemDogKey + "READYTOPLAY";

    private bool CanSpawn
    {
        get
        {
            return PlayerPrefs.HasKey(spawnKey);
        }
        set
        {
            PlayerPrefs.SetInt(spawnKey, 1);
        }
    }

    private bool CanNotify
    {
        get
        {
            return PlayerPrefs.HasKey(notifiedKey);
        }
    }

    public static int GemDogCount
    {
        get
        {
            return PlayerPrefs.GetInt(countKey);
        }
    }

    /// <summary>
    /// The first check happens once Time.time passes 3 seconds. After that, checks run every 30
    /// seconds.
    /// </summary>
    float LastCheck = 3;

    public GameObject dailyNotification;

    void Awake()
    {
        instance = this;
    }
    public void CheckGemDogTimes()
    {

        if (CanTrigger)
        {
            SetGemDogFutureData();
            gemdogUI.ResetSales();
            gemdogUI.DrawStore();
        }

        // The countdown label is refreshed only while it is visible in the hierarchy.
        if (TimeLeftLabel.gameObject.activeInHierarchy)
        {
            TimeLeftLabel.UpdateText(LanguageWizard.GetGameText(Google2u.Game.rowIds.UI_DailyReward_Time) + " " + TimeLeft);
        }
    }

    public void DrawGemDogTimer()
    {
        TimeLeftLabel.UpdateText(LanguageWizard.GetGameText(Google2u.Game.rowIds.UI_DailyReward_Time) + " " + TimeLeft);
    }

    void SetGemDogFutureData()
    {
        System.DateTime tomorrow = UnbiasedTime.Instance.Now().AddDays(1);
        PlayerPrefs.SetInt(countKey, PlayerPrefs.GetInt(countKey) + 1);
        PlayerPrefs.SetInt(notifiedKey, 1);

        // The day is taken from now plus one day, with the hour fixed at 10:00. Whether it is
        // 09:00 or 23:30 now, the next trigger falls at 10:00 on the following calendar day.
        TriggerTime = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 10, 0, 0);
    }

    void FixedUpdate()
    {
        if (LastCheck < Time.time)
        {
            LastCheck = Time.time + 30;
            CheckGemDogTimes();
        }

        // The notification object is toggled only when its state differs from the flag, so
        // repeated steps do nothing.
        if (PlayerPrefs.GetInt(notifiedKey) == 1 && dailyNotification.activeInHierarchy == false)
        {
            dailyNotification.SetActive(true);
        }
        else if (PlayerPrefs.GetInt(notifiedKey) == 0 && dailyNotification.activeInHierarchy)
        {
            dailyNotification.SetActive(false);
        }


        Input.GetKeyDown(KeyCode.A);
    }

    void OpenGemDogStore()
    {

    }
}
