// Stand-in for the Unity engine's audio (AudioClip, AudioSource, AudioListener and
// UnityEngine.Audio's mixer, groups and snapshots), with no sound: a source plays for its clip's
// length in scaled time, and the host can read what was played and the mixer's current snapshot.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length => frequency > 0 ? samples / (float)frequency : 0f;
        /// <summary>A blank clip of the given length.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    public class AudioListener : Behaviour
    {
        static AudioListener() => Engine.Resetting += () => { volume = 1f; pause = false; };
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Host: the name of every clip played (Play or PlayOneShot), in order.</summary>
        public static readonly List<string> Played = new List<string>();
        static readonly HashSet<AudioSource> seenActive = new HashSet<AudioSource>();
        static AudioSource()
        {
            Engine.FrameUpdate += () =>
            {
                seenActive.RemoveWhere(s => s.destroyed);
                foreach (var s in Engine.AllObjects().SelectMany(g => g.GetComponents<AudioSource>()).ToArray())
                {
                    if (!s.isActiveAndEnabled) { if (seenActive.Remove(s)) s.Stop(); }
                    else if (seenActive.Add(s) && s.playOnAwake) s.Play();
                }
            };
            Engine.Resetting += () => { Played.Clear(); seenActive.Clear(); };
        }

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        /// <summary>Plays the clip when the source becomes active (seen after the frame's Update).</summary>
        public bool playOnAwake { get; set; } = true;
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        bool playing, paused;
        float startedAt, pausedAt, oneShotUntil;
        float Length => clip != null ? clip.length / Math.Max(Math.Abs(pitch), 1e-3f) : 0f;
        float Now => paused ? pausedAt : Time.time;

        public bool isPlaying => !paused && (playing && (loop && Length > 0 || Time.time < startedAt + Length) || Time.time < oneShotUntil);
        /// <summary>The playing position in the clip, in seconds.</summary>
        public float time
        {
            get => !playing || clip == null || Length <= 0 ? 0 : (loop ? (Now - startedAt) % Length : Math.Min(Now - startedAt, Length)) * Math.Abs(pitch);
            set => startedAt = Now - value / Math.Max(Math.Abs(pitch), 1e-3f);
        }

        public void Play()
        {
            paused = false; playing = clip != null; startedAt = Time.time;
            if (clip != null) Played.Add(clip.name);
        }
        public void PlayOneShot(AudioClip c, float volumeScale = 1f)
        {
            if (c == null) return;
            paused = false;
            oneShotUntil = Math.Max(oneShotUntil, Time.time + c.length / Math.Max(Math.Abs(pitch), 1e-3f));
            Played.Add(c.name);
        }
        public void Stop() { playing = paused = false; oneShotUntil = 0; }
        public void Pause() { if (!isPlaying) return; paused = true; pausedAt = Time.time; }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>A mixer asset; the host makes it and its groups and snapshots.</summary>
    public class AudioMixer : Object
    {
        internal readonly List<AudioMixerSnapshot> snapshots = new List<AudioMixerSnapshot>();
        /// <summary>Host: the snapshot last transitioned to and when the transition ends.</summary>
        public AudioMixerSnapshot CurrentSnapshot { get; internal set; }
        public float TransitionEnd { get; internal set; }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; }
        public AudioMixerGroup(AudioMixer mixer, string name) { audioMixer = mixer; this.name = name; }
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; }
        public AudioMixerSnapshot(AudioMixer mixer, string name) { audioMixer = mixer; this.name = name; mixer.snapshots.Add(this); }
        public void TransitionTo(float timeToReach) { audioMixer.CurrentSnapshot = this; audioMixer.TransitionEnd = Time.time + timeToReach; }
    }
}
