/*
 * Saves the local time under a pause key when the app pauses or quits, and raises OnResume with
 * the current time when it returns. pauseDate reads that saved time back through DateEvents.
 */
using UnityEngine;
using System;

public class SongOfTime : MonoBehaviour {

    public delegate void SongOfTimeDel(DateTime date);
    public static event SongOfTimeDel OnResume;
	static string pauseKey = "PAUSE_KEY_";
    public static DateTime pauseDate { get { return DateEvents.GetDate(pauseKey); } }
    
    void Awake()
    {
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus)
        {
            DateEvents.UpdateDatePair(pauseKey, DateTime.Now);
        }
        else
        {
            if(OnResume != null)
            {
                OnResume(DateTime.Now);
            }
        }
    }

    void OnApplicationQuit()
    {
        DateEvents.UpdateDatePair(pauseKey, DateTime.Now);
    }
}
