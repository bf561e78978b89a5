/*
 * Fills three promo banners with games other than the one named gameName, on enable from the
 * cached list and again after each successful download. Each banner gets a platform store link in
 * its GoToWeb, a downloaded promo image and an entry in gameNames for click analytics. Banner 0
 * shows the first listed game unless that is the current one; banners 1 and 2 show two distinct
 * random others.
 */
using RensaVia.CrossPromotion;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class HyperCrossPromo : MonoBehaviour
{
    public GameObject[] banners;
    public string gameName;
    private string[] gameNames = new string[3];

    public void Awake()
    {
        CrossPromotionState.SuccessGamesEvent += HandleGames;
    }

    void OnDestroy()
    {
        CrossPromotionState.SuccessGamesEvent -= HandleGames;
    }

    void OnEnable()
    {
        if (gameName == string.Empty)
        {
            Debug.LogError("HyperCrossInterstatial.cs:: Add a Game Name!");
        }

        HandleGames(CrossPromotionState.games);       
    }

    void HandleGames(HyperGame[] games)
    {
        if (games == null)
        {
            return;
        }

        // Random.Range with ints excludes the maximum, so itt is an index from 1 to Length − 1; it
        // becomes the index the other two banners must avoid.
        int itt = Random.Range(1, games.Length);
        if (games[0].name != gameName)
        {
            SetGame(0, games[0]);
            itt = 0;
        }
        else
        {
            SetGame(0, games[itt]);
        }
      
        HyperGame[] rg = GetTwoRandomGames(itt, 1, games.Length, games);

        SetGame(1, rg[0]);
        SetGame(2, rg[1]);
    }

    /// <summary>
    /// Repeats draws in [minItt, maxItt) until it has two distinct games that are neither at
    /// cantUse nor named gameName; the list must hold two such games or the loop never ends. E.g.
    /// five games, index 0 current, cantUse 2: picks come from indices 1, 3 and 4.
    /// </summary>
    HyperGame[] GetTwoRandomGames(int cantUse, int minItt, int maxItt, HyperGame[] games)
    {
        HyperGame[] newGames = new HyperGame[2];

        for (int i = 0; i < 2; i++)
        {
            int gameItt = cantUse;
            while (gameItt == cantUse)
            {
                gameItt = Random.Range(minItt, maxItt);
                if (games[gameItt].name == gameName)
                {
                    gameItt = cantUse;
                }
                else if(i > 0 && newGames[0] == games[gameItt])
                {
                    gameItt = cantUse;
                }
                else
                {
                    newGames[i] = games[gameItt];
                }
            }
        }
        return newGames;
    }

    void SetGame(int bannerItt, HyperGame game)
    {
        banners[bannerItt].GetComponent<GoToWeb>().SetWebLink(Application.platform == RuntimePlatform.Android ? game.androidLink : game.iOSLink);
        StartCoroutine(DownloadAndSetImg(banners[bannerItt].GetComponent<Image>(), game.crossPromo));
        gameNames[bannerItt] = game.name;
    }

    IEnumerator DownloadAndSetImg(Image image, string url)
    {
        Debug.Log(url);
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;
        // A failed download leaves the image hidden.
        if (!string.IsNullOrEmpty(www.error))
        {
            yield break;
        }
        www.LoadImageIntoTexture(texture);
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        image.sprite = sprite;
        image.enabled = true;
    }

    /// <summary>
    /// value is the banner index 0–2, matching the slot SetGame filled.
    /// </summary>
    public void ClickBannerPromo(int value)
    {
        Analytics.CustomEvent("Banner Promo Click",
            new System.Collections.Generic.Dictionary<string, object> { { "Game Name", gameNames[value] } });
    }
}
