/*
 * Plays its inspector-chosen clip through the shared AudioManager whenever Play is called.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
	public eSoundClips clip;
	public void Play()
	{
		AudioManager.instance.PlaySound(clip);
	}
}
