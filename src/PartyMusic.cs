/*
 * Restarts the party track from the beginning with a near-instant mixer snapshot change;
 * StopPartyMusic must be started as a coroutine and moves to the closeBook snapshot after 0.9 s.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections;

public class PartyMusic : MonoBehaviour {
    
    public AudioSource partyMusicAudioS;
    public AudioMixerSnapshot partyMusic;
    public AudioMixerSnapshot closeBook;

    public void PlayPartyMusic()
    {

        partyMusicAudioS.Stop();
        partyMusicAudioS.Play();
        partyMusic.TransitionTo(.01f);
    }

    public IEnumerator StopPartyMusic()
    {
        yield return new WaitForSeconds(.9f);
        closeBook.TransitionTo(.7f);
    }
}
