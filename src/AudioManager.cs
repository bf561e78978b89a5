/*
 * Plays music on one source with a saved volume and plays effects on pooled sources. Each clip in
 * Clips is keyed by its position into the enum, and the mute state and music volume persist
 * through PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Order matters: the clip at index i in Clips is stored under the value i, so Clips[3] plays as
/// burbujasTrepando.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public AudioSource MusicSource;
    public AudioListener output;
    public List<AudioClip> Clips = new List<AudioClip>();
    public Dictionary<eSoundClips, AudioClip> ClipsPairs = new Dictionary<eSoundClips, AudioClip>();
    /// <summary>
    /// Idle effect sources; a source is popped while it plays and pushed back when its clip ends.
    /// </summary>
    private Stack<AudioSource> Sources = new Stack<AudioSource>();
    public bool Muted = false;
    public static AudioManager instance;
    /// <summary>
    /// Set at the end of Start, so OnDestroy saves the volume only after it was loaded.
    /// </summary>
    bool DataLoaded;
    public AudioMixerGroup sfxGroup;


    void Start()
    {
        // Only the first manager becomes instance, but every manager still builds its clips,
        // sources and music.
        if (instance == null)
        {
            instance = this;
        }

        InitializeAudioDictionary();

        CreateSource();
        CreateSource();
        CreateSource();

        if (PlayerPrefs.HasKey("MUTED"))
        {
            Muted = (PlayerPrefs.GetInt("MUTED") == 0) ? false : true;
        }
        InitMusic();

        DataLoaded = true;
    }

    void OnDestroy()
    {
        if (DataLoaded == true)
            SaveNewMusicVolume();
    }

    public void InitMusic()
    {
        // With no saved level, the source keeps its inspector volume.
        if (!PlayerPrefs.HasKey("MUSIC_LEVEL"))
        {
            MusicSource.Play();
        }
        else
        {
          
            MusicSource.volume = PlayerPrefs.GetFloat("MUSIC_LEVEL");
         
            MusicSource.Play();
        }
    }
    public void SaveNewMusicVolume()
    {
        if (MusicSource != null)
        {
            PlayerPrefs.SetFloat("MUSIC_LEVEL", MusicSource.volume);
        }
    }
    /// <summary>
    /// If the resulting volume is 0 the music stops, and above 0 it restarts if stopped; the value
    /// is saved only by SaveNewMusicVolume, which OnDestroy calls.
    /// </summary>
    public void SetNewMusicVolume(float VolumeValue)
    {
        MusicSource.volume = VolumeValue;
        if (MusicSource.volume > 0)
        {
            if (!MusicSource.isPlaying)
                MusicSource.Play();
        }
        else
        {
            MusicSource.Stop();
        }
    }

    private void InitializeAudioDictionary()
    {
        for (int i = 0; i < Clips.Count; i++)
        {
            // If Clips has fewer entries than the enum, the later values get no key and PlaySound
            // throws for them.
            ClipsPairs.Add((eSoundClips)i, Clips[i]);
            Debug.Log((eSoundClips)i);
        }
    }

    private void CreateSource()
    {
        var NewSource = gameObject.AddComponent<AudioSource>();
        NewSource.loop = false;
        NewSource.playOnAwake = false;
        NewSource.outputAudioMixerGroup = sfxGroup;
        NewSource.Stop();
        Sources.Push(NewSource);
    }

    private AudioSource GetSource()
    {
        // The pool grows whenever all sources are busy and is never trimmed.
        if (Sources.Count <= 0)
        {
            CreateSource();
        }

        return Sources.Pop();
    }

    public void MuteSound()
    {
        Muted = true;
        PlayerPrefs.SetInt("MUTED", 1);
    }

    public void UnMuteSound()
    {
        Muted = false;
        PlayerPrefs.SetInt("MUTED", 0);
    }

    public void PlaySound(eSoundClips clip)
    {
        // Mute blocks effects only; the music source is left as it is.
        if (Muted == true)
        {
            return;
        }

      

        StartCoroutine(PlayClipOnSource(GetSource(), ClipsPairs[clip]));
    }

    IEnumerator PlayClipOnSource(AudioSource source, AudioClip clip)
    {
        float clipLength = clip.length;

        source.PlayOneShot(clip);
        // WaitForSeconds uses scaled time, so the source returns to the pool after the clip's
        // length at the current time scale.
        yield return new WaitForSeconds(clipLength);
        source.Stop();

        Sources.Push(source);
    }
}
