/*
 * Wraps the IronSource SDK for rewarded videos and the offerwall behind a static instance.
 * ButtonReward or ShowRewardedVideo store a reward type and an end callback, then ShowAd starts a
 * video only when one is ready and none is playing. The SDK's rewarded and closed events each set
 * one flag, and whichever arrives second runs the callback. Offerwall credits are saved to
 * PlayerPrefs when granted and paid out later by GiveGemsReward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HyperAds : MonoBehaviour
{
    public static HyperAds instance;
    System.Action EndCallback = null;
    bool isAdPlaying = false;
    bool usingIronSource = true;
    public bool videoended, videoclosed;
    e_TypeOfReward reward = e_TypeOfReward.none;

    int totalGemsRewarded;

    /// <summary>
    /// On the macOS editor this reports an ad as ready without asking the SDK.
    /// </summary>
    public bool isAdReady
    {
        get
        {
            return Application.platform == RuntimePlatform.OSXEditor ? true : IronSource.Agent.isRewardedVideoAvailable();
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        if (usingIronSource)
        {
            IronSourceConfig.Instance.setClientSideCallbacks(true);
            string appKey = Application.platform == RuntimePlatform.Android ? "YOUR_ANDROID_APP_KEY" : "YOUR_IOS_APP_KEY";
            IronSource.Agent.init (appKey,IronSourceAdUnits.REWARDED_VIDEO,IronSourceAdUnits.OFFERWALL);
        }
    }

    public Transform offerwallSucces;

    // Start is called before the first frame update
    void Start()
    {
        if (usingIronSource)
        {
            IronSourceEvents.onRewardedVideoAdClosedEvent += IronSourceVideoEnd;
            IronSourceEvents.onRewardedVideoAdEndedEvent += IronSourceVideoEnd;
            IronSourceEvents.onRewardedVideoAdRewardedEvent += IronSourceAdFinished;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent += IronSourceVideoEnd;

            IronSourceEvents.onOfferwallClosedEvent += OfferwallClosedEvent;
            IronSourceEvents.onOfferwallOpenedEvent += OfferwallOpenedEvent;
            IronSourceEvents.onOfferwallShowFailedEvent += OfferwallShowFailedEvent;
            IronSourceEvents.onOfferwallAdCreditedEvent += OfferwallAdCreditedEvent;
            IronSourceEvents.onGetOfferwallCreditsFailedEvent += GetOfferwallCreditsFailedEvent;
            IronSourceEvents.onOfferwallAvailableEvent += OfferwallAvailableEvent;

            IronSource.Agent.validateIntegration();
        }
    }

    /// <summary>
    /// Takes an int so a UI button event can pass it; the value is cast to e_TypeOfReward and
    /// GiveReward becomes the end callback.
    /// </summary>
    public void ButtonReward(int argument)
    {
        ShowRewardedVideo((e_TypeOfReward)argument, GiveReward);
    }

    void GiveReward()
    {
        // Only give50Coins pays anything; every other reward type makes the callback a no-op.
        if (reward == e_TypeOfReward.give50Coins)
        {
            Inventory.AddCoins(50);
        }
    }

    public void ShowRewardedVideo(e_TypeOfReward rwrd = e_TypeOfReward.none, System.Action VideoEndCallback = null)
    {
        reward = rwrd;
        EndCallback = VideoEndCallback;

        ShowAd("rewardedVideo");
    }

    public bool IsRewardedVideoReady()
    {
        return true;
    }

    private void ShowAd(string zone = "")
    {
        if ("".Equals(zone))
        {
            zone = null;
        }

        // Calls made while a video plays or none is ready show nothing; both flags are cleared so
        // the rewarded/closed handshake starts fresh.
        if (usingIronSource && isAdReady && !isAdPlaying)
        {

            isAdPlaying = true;
            videoended = false;
            videoclosed = false;
            IronSource.Agent.showRewardedVideo();
        }
    }

    public void IronSourceAdFinished(IronSourcePlacement placement)
    {
        isAdPlaying = false;
        // Runs the callback only if the close path already ran: closed then rewarded fires it
        // here, rewarded then closed leaves it to IronSourceVideoEnd, and with no reward event it
        // never fires.
        if (videoclosed && !videoended)
        {
            if (EndCallback != null)
            {
                EndCallback.Invoke();
            }
        }
        videoended = true;
    }

    public void VideoEnd()
    {
        isAdPlaying = false;
        if (EndCallback != null)
        {
            EndCallback.Invoke();
        }
    }

    /// <summary>
    /// This overload matches the show-failed event's error argument and only clears isAdPlaying, so
    /// a failed show never reaches the callback.
    /// </summary>
    void IronSourceVideoEnd(IronSourceError value = null)
    {
        isAdPlaying = false;
    }

    void IronSourceVideoEnd()
    {
        isAdPlaying = false;

        // The ended event is bound here too, so the first of ended or closed sets videoclosed and
        // the later one passes over the callback.
        if (videoended && !videoclosed)
        {
            if (EndCallback != null)
            {
                EndCallback.Invoke();
            }
        }
        videoclosed = true;
    }

    IEnumerator WaitForAd()
    {
        // Freezes game time until the ad ends; yield return null keeps stepping while
        // Time.timeScale is 0, unlike WaitForSeconds, and the saved scale is put back afterwards.
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;
        if (usingIronSource)
        {

            while (isAdPlaying)
            {
                yield return null;
            }
        }

        Time.timeScale = currentTimeScale;
    }

    void OnApplicationPause(bool isPaused)
    {
        IronSource.Agent.onApplicationPause(isPaused);
    }

    void FixedUpdate()
    {
        // Re-forces portrait every physics step while no ad plays, undoing any rotation an ad
        // left.
        if (!isAdPlaying)
        {
            if (Screen.orientation != ScreenOrientation.Portrait)
            {
                Screen.orientation = ScreenOrientation.Portrait;
            }
        }
    }

    //---Iron Source Offerwall-----

    /************* Offerwall API *************/
    void OfferwallOpenedEvent()
    {
        Debug.Log(this + "OfferwallOpenedEvent");
    }

    void OfferwallShowFailedEvent(IronSourceError error)
    {
        Debug.Log(this + "OfferwallShowFailedEvent");
    }

    void OfferwallAdCreditedEvent(Dictionary<string, object> dict)
    {
        Debug.Log(this + "OfferwallAdCreditedEvent");

        // Both keys are read by indexer, so a missing credits or totalCredits entry throws before
        // anything is stored.
        Debug.Log("I got OfferwallAdCreditedEvent, current credits = " + dict["credits"] + ", totalCredits = " + dict["totalCredits"]);
        totalGemsRewarded = System.Convert.ToInt32(dict["credits"]);
        // Only this grant's credits are kept, and they are saved only if OnClickOfferWall set
        // offerwallView; other grants are just logged.
        if (totalGemsRewarded > 0)
        {
            if (PlayerPrefs.GetInt("offerwallView") == 1)
            {
                PlayerPrefs.SetInt("totalGemsRewarded", this.totalGemsRewarded);
                PlayerPrefs.SetInt("offerwallView", 0);
                offerwallSucces.gameObject.SetActive(true);
            }
        }

        Debug.Log("Convert.ToInt32 totalGemsRewarded: " + totalGemsRewarded);
    }
    void GetOfferwallCreditsFailedEvent(IronSourceError error)
    {
        Debug.Log(this + "GetOfferwallCreditsFailedEvent");
    }
    void OfferwallClosedEvent()
    {
        Debug.Log(this + "OfferwallClosedEvent");
    }

    public void GiveGemsReward()
    {
        // Reads the amount saved at crediting, defaulting to 0, which RewardGems ignores.
        totalGemsRewarded = PlayerPrefs.GetInt("totalGemsRewarded", 0);
        RewardGems();
        offerwallSucces.gameObject.SetActive(false);
    }

    public void RewardGems()
    {
        if (totalGemsRewarded > 0)
        {
            if (totalGemsRewarded < 5)
            {
                Debug.Log("LESS:" + totalGemsRewarded);
            }
            else
            {
                Debug.Log("More:" + totalGemsRewarded);
            }
            Debug.LogWarning("NEED PARTICLES FOR THE PAYMENT OF THE OFFERWALL");

            Inventory.AddGem(totalGemsRewarded);
        }
    }

    void OfferwallAvailableEvent(bool canShowOfferwall)
    {
        Debug.Log(this + "OfferwallAvailableEvent");
        // Each availability report asks the SDK for pending credits, delivered through
        // OfferwallAdCreditedEvent.
        IronSource.Agent.getOfferwallCredits();
    }

    public void OnClickOfferWall()
    {
        Debug.Log("--- Show Offerwall ---");
        IronSource.Agent.showOfferwall("DefaultOfferWall");

        PlayerPrefs.SetInt("offerwallView", 1);
    }
}
