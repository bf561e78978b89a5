/*
 * Plays the release of the current axolotl. PositionEvent centres the pet, lines up the background
 * and bubbles one unit left of it and starts a timed routine. The routine hides menus and shows
 * bubbles and the serpent path. After 2.7 seconds it hides the net and records the axolotl in the
 * habitat and on the path. DeactivateRelease unlocks the camera, shows the egg gacha and disables
 * this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReleaseEvent : MonoBehaviour {
	public ExperienceBehaviour expBehRef;
	public GameObject releaseNet;
	public GameObject releaseBFD;
	public ParticleSystem bubbles;
	public Transform relPos;
	public GameObject mainScene, releaseScene;
	public HabitatUI habitat;
	public SerpentPath serpentPath;
	public GameObject eggGacha;

	public Transform bfdBackground;
	public Transform bubblesTrans;

	void OnEnable(){
		releaseNet.SetActive(true);
	}

	public void PositionEvent(){
		PetBehaviour.instance.CallCenterAxolotl();
																						 						 
		bfdBackground.position = new Vector3(PetBehaviour.instance.gameObject.transform.position.x - 1f, bfdBackground.position.y, bfdBackground.position.z);
		bubblesTrans.position = new Vector3(PetBehaviour.instance.gameObject.transform.position.x - 1f, bubblesTrans.position.y, bubblesTrans.position.z);

		StartCoroutine(ReleaseBFDRoutine());
	}

	IEnumerator ReleaseBFDRoutine(){

		CanvasManager.instance.HideAllMenu(false);
		serpentPath.gameObject.SetActive(true);
		
		bubbles.gameObject.SetActive(true);
		bubbles.Play();
		expBehRef.evolutionButton.interactable = false;
		expBehRef.evolutionButtonParticles.SetActive(false);
		
		yield return new WaitForSeconds(1.0f);
		
		AudioManager.instance.PlaySound(eSoundClips.burbujasTrepando);
		yield return new WaitForSeconds(1.7f);
		
		releaseNet.SetActive(false);
		releaseBFD.SetActive(false);

		habitat.TrySetReleasedAxolotl((int)AxolotlEvolution.GetAxolotlIdentifier(), 0);
		serpentPath.AddAxolotlToPath(AxolotlEvolution.GetAxolotlIdentifier());

		// The final two-second wait ends the routine with no further step.
		yield return new WaitForSeconds(2.0f);

	}

	public void DeactivatePet(){
		PetBehaviour.instance.gameObject.SetActive(false);
	}
	public void ChangeToHab()
	{
		if (serpentPath != null)
		{
			serpentPath.AddAxolotlToPath(AxolotlEvolution.GetAxolotlIdentifier());
		}
	}

	public void DeactivateRelease(){
		CameraDrag.Locked=false;
		CameraDrag.instance.followTarget = false;
		eggGacha.SetActive(true);
		// Deactivating the object also stops any coroutine it is still running, such as the
		// release routine.
		gameObject.SetActive(false);
	}
}
