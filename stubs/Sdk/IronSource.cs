// Stand-in for the ironSource ad SDK: a rewarded video is always available and showing one plays
// a blank ad that completes on the next frame (rewarded with a placement, then closed); the
// offerwall opens and closes with no credit.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityStandIn;

public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();
    public void init(string appKey, params string[] adUnits) => Debug.Log("IronSource init " + string.Join(", ", adUnits));
    public void validateIntegration() { }
    public void onApplicationPause(bool isPaused) { }
    public bool isRewardedVideoAvailable() => true;
    public void showRewardedVideo() => Engine.NextFrame(IronSourceEvents.PlayRewardedVideo);
    public void showOfferwall(string placementName) => Engine.NextFrame(IronSourceEvents.ShowOfferwall);
    /// <summary>Answers the credits earned since the last ask: there are none, so nothing is reported.</summary>
    public void getOfferwallCredits() { }
}

public class IronSourceConfig
{
    public static IronSourceConfig Instance { get; } = new IronSourceConfig();
    public bool clientSideCallbacks { get; private set; }
    public void setClientSideCallbacks(bool status) => clientSideCallbacks = status;
}

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo";
    public const string OFFERWALL = "offerwall";
}

public class IronSourcePlacement
{
    public IronSourcePlacement(string placementName, string rewardName, int rewardAmount) { this.placementName = placementName; this.rewardName = rewardName; this.rewardAmount = rewardAmount; }
    public string placementName { get; }
    public string rewardName { get; }
    public int rewardAmount { get; }
}

public class IronSourceError { }

public static class IronSourceEvents
{
    static IronSourceEvents() => Engine.Resetting += () =>
    {
        foreach (var f in typeof(IronSourceEvents).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) f.SetValue(null, null);
    };
    public static event Action onRewardedVideoAdClosedEvent, onRewardedVideoAdEndedEvent, onOfferwallOpenedEvent, onOfferwallClosedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent, onOfferwallShowFailedEvent, onGetOfferwallCreditsFailedEvent;
    public static event Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;
    public static event Action<bool> onOfferwallAvailableEvent;

    internal static void PlayRewardedVideo()
    {
        onRewardedVideoAdRewardedEvent?.Invoke(new IronSourcePlacement("DefaultRewardedVideo", "Virtual Item", 1));
        onRewardedVideoAdClosedEvent?.Invoke();
    }
    internal static void ShowOfferwall() { onOfferwallOpenedEvent?.Invoke(); onOfferwallClosedEvent?.Invoke(); }
}
