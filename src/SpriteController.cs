/*
 * Singleton wrapper over the pet Animator: face states become bools named after ePetState values,
 * and other calls set named triggers or bools. Tapping the pet while the camera is unlocked plays
 * the tap animation and a sound, and makes the camera follow for 0.7 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SpriteController : MonoBehaviour, IPointerClickHandler {

	public static SpriteController instance;
	public Animator petAnim;

	void Awake(){
		instance = this;
	}

	public void UpdateFace(ePetState indexState, bool State)
	{
		petAnim.SetBool(indexState.ToString(), State);
	}
	public void ChangeAnimationTo(string parameter)
	{
		petAnim.SetTrigger(parameter);
	}
	public void ChangeAnimationTo(string parameter,bool value)
	{
		petAnim.SetBool(parameter, value);
	}

	void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
	{
		if (!CameraDrag.Locked)
		{
			ChangeAnimationTo("Tap");
			AudioManager.instance.PlaySound(eSoundClips.axolote2);
			// Restarting the timer means rapid taps keep the camera following until 0.7 seconds
			// after the last tap.
			StopAllCoroutines();
			StartCoroutine(StopFollow());
		}
	}

	IEnumerator StopFollow()
	{
		CameraDrag.instance.followTarget = true;
		yield return new WaitForSeconds(0.7f);
		CameraDrag.instance.followTarget = false;
	}
}
