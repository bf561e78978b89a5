// Stand-in for the Unity Analytics service: custom events are logged and kept for the host to read.
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>Host: every custom event sent, with its parameters (null when none).</summary>
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Events = new List<KeyValuePair<string, IDictionary<string, object>>>();
        static Analytics() => Engine.Resetting += Events.Clear;

        public static void CustomEvent(string customEventName) => CustomEvent(customEventName, null);
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
            Debug.Log("Analytics: " + customEventName + (eventData == null ? "" : " {" + string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value)) + "}"));
        }
    }
}
