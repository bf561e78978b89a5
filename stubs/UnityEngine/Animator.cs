// Stand-in for the Unity engine's Animator, without clips or states' motion: its parameters are
// kept (a trigger stays set until ResetTrigger) and, for the host, the triggers set in order and
// the state last played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, object> values;
        List<string> triggered;
        int valuesFor;
        // A copy made by Instantiate starts from the original's values but keeps its own.
        Dictionary<string, object> Values
        {
            get
            {
                if (valuesFor != id) { values = new Dictionary<string, object>(values ?? new Dictionary<string, object>()); triggered = new List<string>(triggered ?? new List<string>()); valuesFor = id; }
                return values;
            }
        }
        /// <summary>Host: every parameter's current value (a set trigger is true).</summary>
        public IReadOnlyDictionary<string, object> Parameters => Values;
        /// <summary>Host: the names of the triggers set, in order.</summary>
        public IReadOnlyList<string> Triggered { get { _ = Values; return triggered; } }
        /// <summary>Host: the state last passed to Play.</summary>
        public string CurrentState { get; private set; }
        public float speed { get; set; } = 1f;

        T Get<T>(string name) => Values.TryGetValue(name, out var v) && v is T t ? t : default;
        public void SetTrigger(string name) { Values[name] = true; triggered.Add(name); }
        public void ResetTrigger(string name) => Values[name] = false;
        public void SetBool(string name, bool value) => Values[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetInteger(string name, int value) => Values[name] = value;
        public int GetInteger(string name) => Get<int>(name);
        public void SetFloat(string name, float value) => Values[name] = value;
        public float GetFloat(string name) => Get<float>(name);
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => CurrentState = stateName;
    }
}
