/*
 * Static hub between the network coroutine and its listeners. It logs each outcome, parses a
 * successful body into Reward with JsonUtility, and raises the matching static event. It also
 * normalizes codes before they are sent, and Reward and RewardBundle mirror the JSON, so their
 * field names must match the server keys.
 */
using UnityEngine;

namespace RensaVia.NetPromo
{
    /// <summary>
    /// JsonUtility needs Serializable and fills these public fields by exact name.
    /// </summary>
    [System.Serializable]
    public class Reward {
        public string slug;
        public string gane;
        public string token;
        public string status;
        public string created;
        public string reply;
        public RewardBundle[] bundles;
    }

    [System.Serializable]
    public class RewardBundle
    {
        public string reward_type;
        public int quantity;
    }

    public static class NetState
    {
        public const string URL = "https://rensavia.com/api/claimV2/";

        public delegate void RewardSuccessEvent(Reward netReward);
        public static event RewardSuccessEvent SuccesfullPromoEvent;

        public delegate void RewardFailedEvent(string response);
        public static event RewardFailedEvent FailedPromoEvent;

        public static void SuccesfullCall(string response)
        {
            Debug.Log(string.Format("WWW Succes: {0}", response));
            Reward reward = JsonUtility.FromJson<Reward>(response);
            // With no subscribers the parsed reward is discarded and only the log remains.
            if (SuccesfullPromoEvent != null)
                SuccesfullPromoEvent(reward);
        }

        public static void FailedCall(string error)
        {
            Debug.Log(string.Format("WWW Error: {0}", error));
            if (FailedPromoEvent != null)
                FailedPromoEvent(error);
        }

        /// <summary>
        /// Lowercases the code and removes plain spaces only, so "Gold 100 " becomes "gold100",
        /// while tabs and other whitespace stay.
        /// </summary>
        public static string SlugKey(string s)
        {
            
            s = s.ToLower();
            s = s.Replace(" ", string.Empty);

            return s;
        }
    }
}
