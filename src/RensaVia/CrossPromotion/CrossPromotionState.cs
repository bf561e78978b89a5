/*
 * Holds the cross-promotion game list shared by the UI scripts, backed by PlayerPrefs.
 * SuccesfullCall stores the raw JSON response and the time it arrived, parses it, keeps the games
 * and raises SuccessGamesEvent; FailedCall logs and raises FailedGameEvent. Reading games gives
 * null when no time is stored or it is over a day old, and otherwise parses the stored JSON on
 * first use, so a list saved in an earlier session is reused.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace RensaVia.CrossPromotion
{
    public static class CrossPromotionState
    {
        /// <summary>
        /// Minutes are the finest unit stored, so the saved time drops seconds.
        /// </summary>
        public const string DATE_FORMAT = "yyyy-MM-dd HH:mm";
        public const string URL = "https://promo.example/api/game/";
        public const string LAST_UPDATED_KEY = "HYPER_CROSS_PROMOTION_LAST_UPDATED";
        public const string JSON_STRING_KEY = "HYPER_CROSS_PROMOTION_JSON_STRING";

        public static event CrossPromotionSuccessEvent SuccessGamesEvent;
        public delegate void CrossPromotionSuccessEvent(HyperGame[] games_list);

        public static event CrossPromotionFailedEvent FailedGameEvent;
        public delegate void CrossPromotionFailedEvent (string response);

        private static DateTime? _lasUpdated;

        /// <summary>
        /// Read lazily from PlayerPrefs; setting null clears only the in-memory copy, so the next
        /// read reloads the stored time.
        /// </summary>
        public static DateTime? lastUpdated
        {
            get
            {
                if (!_lasUpdated.HasValue && PlayerPrefs.HasKey(LAST_UPDATED_KEY))
                {
                    _lasUpdated = DateTime.ParseExact(PlayerPrefs.GetString(LAST_UPDATED_KEY), DATE_FORMAT, CultureInfo.InvariantCulture);
                }
                return _lasUpdated;
            }
            set
            {
                _lasUpdated = value;
                if (_lasUpdated.HasValue)
                {
                    PlayerPrefs.SetString(LAST_UPDATED_KEY, _lasUpdated.Value.ToString(DATE_FORMAT, CultureInfo.InvariantCulture));
                    Debug.Log(String.Format("{0} {1}", "Last updated:", PlayerPrefs.GetString(LAST_UPDATED_KEY)));                    
                }
            }
        }

        private static HyperGame[] _games;

        public static HyperGame[] games
        {
            get {
                Debug.Log("Json:");
                Debug.Log(PlayerPrefs.GetString(JSON_STRING_KEY));
                Debug.Log(string.Format("Last updated: {0}", lastUpdated));
                if (!lastUpdated.HasValue)
                {
                    return null;
                }
                DateTime lasupdatedDate = lastUpdated.Value;
                // Uses local time: 25 hours after the stored time TotalDays is about 1.04, over 1,
                // so null is returned.
                if ((DateTime.Now - lasupdatedDate).TotalDays > 1)
                {
                    return null;
                }

                // Parsed once; later reads reuse _games until it is reassigned.
                if (_games == null && PlayerPrefs.HasKey(JSON_STRING_KEY))
                {
                    _games = JsonUtility.FromJson<HyperGames>(PlayerPrefs.GetString(JSON_STRING_KEY)).games;
                }    

                return _games;
            }
            set
            {
                _games = value;
            }
        }

        public static void SuccesfullCall(string response)
        {
            Debug.Log(String.Format("WWW Succes: {0}", response));
            // The response and time are saved before parsing, so a reply without a games array is
            // still stored and stamped but raises no event.
            PlayerPrefs.SetString(JSON_STRING_KEY, response);
            lastUpdated = DateTime.Now;

            HyperGames hyper_games = JsonUtility.FromJson<HyperGames>(response);

            if(hyper_games.games == null)
            {
                return;
            }
            games = hyper_games.games;
            if (SuccessGamesEvent != null)
            {
                SuccessGamesEvent(games);
            }
        }

        public static void FailedCall(string error)
        {
            Debug.Log(String.Format("WWW Error: {0}", error));
            if (FailedGameEvent != null)
            {
                FailedGameEvent(error);
            }
        }
    }

    [System.Serializable]
    public class HyperGames
    {
        public HyperGame[] games;
    }

    [System.Serializable]
    public class HyperGame
    {
        public int pk;
        public int order;
        public int cross_promotion;
        public string name;
        public string slug;
        public string colorBG;
        public string colorFG;
        public string logo;
        public string storeIcon;
        public string socialImage;
        public string crossPromo;
        public string intersitial;
        public string description;
        public string androidLink;
        public string iOSLink;

        /// <summary>
        /// Parses colorFG as an HTML color string such as "#RRGGBB".
        /// </summary>
        public Color ColorFG()
        {
            Color colorFG = Color.black;
            ColorUtility.TryParseHtmlString(this.colorFG, out colorFG);
            return colorFG;
        }
        public Color ColorBG()
        {
            Color colorBG = Color.black;
            ColorUtility.TryParseHtmlString(this.colorBG, out colorBG);
            return colorBG;
        }
    }
}
