/*
 * Picks one game from the cached cross-promotion list, downloads its interstitial picture, and
 * shows the interstitial UI once that picture is ready. Start chooses the game, preferring entries
 * with cross_promotion of 2 or more and avoiding the one named gameName, then waits for the
 * picture if the tutorial flag is set or the key is "Skip". The last downloaded picture and store
 * link are kept in PlayerPrefs for when a later download fails.
 */
using RensaVia.CrossPromotion;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;


public class HyperCrossInterstatial : MonoBehaviour
{
    public GameObject background;
    public GoToWeb webPageBtn;
    public string gameName;

    private Image _image;
    //The gameobjects that will be active when the banner gets the game
    public GameObject uiGO;
    private bool hasBeenLoaded = false;
    private bool cancelLoad = false;
    public string tutorialFinishedPlayerPrefsKey;

    /// <summary>
    /// Set when the picture came from the PlayerPrefs copy; while set, Refresh takes the link from
    /// PlayerPrefs instead of downloading again.
    /// </summary>
    private bool usingMemory = false;

    /// <summary>
    /// Seconds waited after choosing the game before polling for the picture.
    /// </summary>
    public float loadingTimeLogo = 2.1f;

    public Image image
    {
        get
        {
            if (_image == null)
            {
                _image = background.GetComponent<Image>();
            }
            return _image;
        }
        set
        {
            _image = value;
            Refresh();
        }
    }

    private HyperGame _game;
    public HyperGame game
    {
        get
        {
            return _game;
        }
        set
        {
            _game = value;
            Refresh();
        }
    }

    IEnumerator Start()
    {
        if (gameName == string.Empty)
        {
            Debug.LogError("HyperCrossInterstatial.cs:: Add a Game Name!");
        }

        if (tutorialFinishedPlayerPrefsKey == string.Empty)
        {
            Debug.LogError("HyperCrossInterstatial.cs:: There should be a Tutorial PlayerPref!");
        }

        HyperGame[] allGames = CrossPromotionState.games;
        // The list is read before this wait, so a download finishing during it is not used here.
        yield return new WaitForSeconds(1);
        if (allGames != null)
        {
            // games holds indices with cross_promotion 2 or more; gamesNotCross holds every index
            // above 0, so it also contains all of games.
            List<int> games = new List<int>();
            List<int> gamesNotCross = new List<int>();
            for (int i = 0; i < allGames.Length; i++)
            {
                if (allGames[i].cross_promotion >= 2)
                {
                    games.Add(i);
                }

                if (allGames[i].cross_promotion > 0)
                {
                    gamesNotCross.Add(i);
                }
            }

            // If neither list has entries, g stays 0 and the first game is shown even when it is
            // the current one.
            int g = games.Count > 0 ? games[0] : 0; // by default fill the first cross promotion game
            if (games.Count > 0)
            {
                // E.g. cross_promotion [2, 1, 1] with index 0 as the current game: games = [0],
                // gamesNotCross = [0, 1, 2], and draws repeat until index 1 or 2 comes up.
                if (games.Count == 1 && allGames[games[0]].name == gameName)
                {
                    if (gamesNotCross.Count > 1)
                    {
                        int ittCount = 0;
                        g = games[0];
                        while (g == games[0])
                        {
                            // random between the other games that can be shown
                            g = gamesNotCross[Random.Range(0, gamesNotCross.Count)];
                            ittCount++;
                            // Draws stop after 11 tries, keeping the last pick, which can still be
                            // the excluded game.
                            if (ittCount > 10)
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // E.g. cross_promotion [3, 1, 0, 2] with index 0 current: games = [0, 3], so
                    // draws from {0, 3} repeat until index 3 comes up.
                    int ittCount = 0;
                    do
                    {
                        // random between the games with more priority
                        g = games[Random.Range(0, games.Count)];
                        ittCount++;
                        if (ittCount > 10)
                        {
                            break;
                        }
                    } while (allGames[g].name == gameName); // prevent used the current game
                }
            }
            else if (gamesNotCross.Count > 0)
            {
                int ittCount2 = 0;
                do
                {
                    // random between all the games if there is no game with cross_promotion value higher than 1
                    g = gamesNotCross[Random.Range(0, gamesNotCross.Count)];
                    ittCount2++;
                    if (ittCount2 > 10)
                    {
                        break;
                    }
                } while (allGames[g].name == gameName); // prevent used the current game
            }

            // Assigning game runs Refresh, which starts the picture download that sets
            // hasBeenLoaded.
            game = allGames[g];
        }

        SceneManager.sceneLoaded += OnLevelLoad;

        // PlayerPrefs.GetInt gives 0 for a missing key, so nothing is shown until the tutorial
        // flag is set, unless the key is "Skip".
        if (PlayerPrefs.GetInt(tutorialFinishedPlayerPrefsKey) != 0 || tutorialFinishedPlayerPrefsKey == "Skip")
        {
            yield return new WaitForSeconds(loadingTimeLogo);
            int tries = 0;
            // Polls every 0.2 s for at most 51 rounds, about 10 s, ending early on a scene load.
            while (!hasBeenLoaded && tries <= 50)
            {
                if (cancelLoad)
                {
                    break;
                }
                yield return new WaitForSeconds(0.2f);
                tries += 1;
            }
            if (hasBeenLoaded && !cancelLoad)
            {
                uiGO.SetActive(true);
                ShowCrossPromo(game.name);
            }
        }
    }

    public void ClickBanner(string value)
    {
        ClickCrossPromo(value);
    }

    public void ClickPromo()
    {
        ClickCrossPromo(game.name);
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelLoad;
    }

    public void Refresh()
    {
        // A newly chosen game's platform link is saved so that a later fallback to the saved
        // picture also has a saved link.
        if (game != null && !usingMemory)
        {
            SetPicture(game.intersitial, true);
            webPageBtn.SetWebLink(Application.platform == RuntimePlatform.Android ? game.androidLink : game.iOSLink);
            PlayerPrefs.SetString("WebLink", Application.platform == RuntimePlatform.Android ? game.androidLink : game.iOSLink);
        }
        else
        {
            webPageBtn.SetWebLink(PlayerPrefs.GetString("WebLink"));
        }
    }

    public void SetPicture(string path, bool isExternal)
    {
        if (!isExternal)
        {
            Sprite sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
            image.sprite = sprite;
        }
        else
        {
            StartCoroutine(DownloadImg(path));
        }
    }

    IEnumerator DownloadImg(string url)
    {
        // Cleared so Start waits for this download rather than an earlier one.
        hasBeenLoaded = false;
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("No internet conection or couldn't download the image");
            // With no saved copy, hasBeenLoaded stays false, Start's wait runs out and nothing is
            // shown. The saved copy is from the last successful download, which may be a different
            // game than the link just set.
            if (PlayerPrefs.HasKey("ImgIntersitial"))
            {
                texture.LoadImage(System.Convert.FromBase64String(PlayerPrefs.GetString("ImgIntersitial")));
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                image.sprite = sprite;
                usingMemory = true;
                hasBeenLoaded = true;
            }
        }
        else
        {
            www.LoadImageIntoTexture(texture);
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            image.sprite = sprite;
            usingMemory = false;
            hasBeenLoaded = true;
            // Saved as base64 PNG so the next failed download can show it.
            PlayerPrefs.SetString("ImgIntersitial", System.Convert.ToBase64String(texture.EncodeToPNG()));
        }
    }

    void OnLevelLoad(Scene scene, LoadSceneMode mode)
    {
        // Subscribed in Start, so a scene load during its wait keeps the interstitial hidden.
        cancelLoad = true;
    }

    public static void ShowCrossPromo(string gameName)
    {
        Analytics.CustomEvent("Cross Promo Show",
            new System.Collections.Generic.Dictionary<string, object> { { "Game Name", gameName } });
    }
    public static void ClickCrossPromo(string gameName)
    {
        Analytics.CustomEvent("Cross Promo Click",
            new System.Collections.Generic.Dictionary<string, object> { { "Game Name", gameName } });
    }
}
