// Stand-in for the Unity engine's Animator, without states' motion: its parameters are kept (a
// trigger stays set) and, for the host, the triggers set in order. The host gives it the events
// its clips hold; a trigger starts its clip's events and enabling the animator those of the clip
// it enters with, and each frame after Update an enabled animator sends those whose time has come
// to its object, as animation events.
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        static readonly HashSet<Animator> seenActive = new HashSet<Animator>();
        static Animator()
        {
            Engine.FrameUpdate += () =>
            {
                seenActive.RemoveWhere(a => a.destroyed);
                foreach (var a in Engine.AllObjects().SelectMany(g => g.GetComponents<Animator>()).Where(a => a.events.Count > 0).ToArray())
                {
                    if (!a.isActiveAndEnabled) { if (seenActive.Remove(a)) a.due.Clear(); continue; }
                    if (seenActive.Add(a)) a.Enter(null);
                    foreach (var d in a.due.Where(d => d.at <= Time.time).OrderBy(d => d.at).ToArray())
                        if (a.isActiveAndEnabled && a.due.Remove(d))
                        {
                            if (d.e.Loop > 0) a.due.Add((d.at + d.e.Loop, d.e));
                            a.gameObject.SendMessage(d.e.Message);
                        }
                }
            };
            Engine.Resetting += seenActive.Clear;
        }

        class Event { public string Trigger, Message; public float Time, Loop; }
        readonly List<Event> events = new List<Event>();
        readonly List<(float at, Event e)> due = new List<(float, Event)>();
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

        /// <summary>Host: an event of the clip that the trigger starts: time seconds of game time
        /// after the trigger is set, the message goes to the animator's object (any access).</summary>
        public Animator OnTrigger(string trigger, float time, string message) => Add(trigger, time, message, 0f);
        /// <summary>Host: an event of the clip the animator enters with each time it is enabled; with
        /// loop (the clip's length), again every loop seconds while it stays enabled.</summary>
        public Animator OnEnter(float time, string message, float loop = 0f) => Add(null, time, message, loop);
        Animator Add(string trigger, float time, string message, float loop)
        {
            events.Add(new Event { Trigger = trigger, Time = time, Message = message, Loop = loop });
            return this;
        }

        // The clip's events replace those of the clip it leaves.
        void Enter(string trigger)
        {
            var clip = events.Where(e => e.Trigger == trigger).ToArray();
            if (clip.Length == 0) return;
            due.Clear();
            due.AddRange(clip.Select(e => (Time.time + e.Time, e)));
        }

        T Get<T>(string name) => Values.TryGetValue(name, out var v) && v is T t ? t : default;
        public void SetTrigger(string name) { Values[name] = true; triggered.Add(name); Enter(name); }
        public void SetBool(string name, bool value) => Values[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetInteger(string name, int value) => Values[name] = value;
        public void SetFloat(string name, float value) => Values[name] = value;
        public float GetFloat(string name) => Get<float>(name);
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { }
    }
}
