/*
 * Keeps one object alive across scene loads that fetches the cross-promotion game list and can
 * show the promo banners. GetGames downloads the list in a coroutine and hands either the response
 * text or the error to CrossPromotionState, which stores the result and raises its success or
 * failure event for the listening UI.
 */
using RensaVia.CrossPromotion;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class HyperCrossActions : MonoBehaviour
{
    public bool downloadOnEnable;
    public static HyperCrossActions instance;
    public GameObject crossPromoBanners;

    void Awake()
    {
        // The newest instance becomes the static one, so its banners are the loaded scene's; an
        // older copy is destroyed, so one persists.
        if (instance != null)
        {
            Destroy(instance.gameObject);
        }
        instance = this;
        // games reads null when no list is cached or the cached one is over a day old, so a
        // download starts only in those cases.
        if (CrossPromotionState.games == null && downloadOnEnable)
        {
            Debug.Log(CrossPromotionState.games);
            GetGames();
        }
        DontDestroyOnLoad(gameObject);
    }

    public void Refresh()
    {

    }

    void HandleGames(HyperGame[] games)
    {
    }

    public void GetGames()
    {
        StartCoroutine(GetGamesRutine());
    }

    IEnumerator GetGamesRutine()
    {
        WWW www = new WWW(CrossPromotionState.URL);
        yield return www;

        if (www.error != null)
        {
            CrossPromotionState.FailedCall(www.error);
            yield break;
        }

        CrossPromotionState.SuccesfullCall(www.text);
    }

    public void ShowCrossPromo()
    {
        crossPromoBanners.SetActive(true);
        Analytics.CustomEvent("Banner Promo Show");
    }
}
