/*
 * Runs a paid party. StartParty charges partyCost and stops running activities, then locks the
 * camera and most UI. It centres the dancing pet and sets stats to 50, and a coroutine awards
 * experience and coins seven times, one second apart, before EndParty undoes the locks. When coins
 * are short it opens the shop instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PartyEnable : MonoBehaviour {
	public static PartyEnable instance;
	public GameObject partyButton;
	public Animator partyAnim;
	public float exp;
	public int partyCost;
	public PartyMusic partyMus;
	// Use this for initialization
	void Start ()
	{
		instance = this;
	}
	
	public void EnableParty(){
		// The party button is shown only when all stats are full.
		if (AxolotlStats.CheckFullStats())
		{
			partyButton.SetActive(true);
		}
	}

	public void StartParty(){
		if (CanPurchaseParty())
		{
			CancelActivities();
			partyMus.PlayPartyMusic();
			partyAnim.SetTrigger("Enter");
			CameraDrag.Locked=true;
			CanvasManager.instance.EnableActivitiesUI(false);
			CanvasManager.instance.evoButton.interactable = false;
			CanvasManager.instance.InteractableButtons(false);
			CanvasManager.instance.realBookButton.interactable = false;
			CanvasManager.instance.mainUI.SetActive(false);
			Pearltle.canOpen = false;
			PetBehaviour.instance.CallCenterAxolotl();
			SpriteController.instance.ChangeAnimationTo("Dance", true);
			AxolotlStats.SetStatsAt(50);
			StartCoroutine(PartyStickerPopper());
		}
		else
		{
			CanvasManager.instance.OpenShop();
		}
	}

	void CancelActivities()
	{
		MinigameBubble.instance.FinishGame();
		HungerBehaviour.instance.Finish();
		CleanBehaviour.instance.Finish();
		LoveBehaviour.instance.Finish();
	}
	/// <summary>
	/// Deducts the coins as a side effect, so each true result has already charged the player.
	/// </summary>
	bool CanPurchaseParty()
	{
		if (Inventory.CanUseCoins(partyCost))
		{
			Inventory.PurchaseWithCoins(partyCost);
			return true;
		}
		return false;

	}
	IEnumerator PartyStickerPopper()
	{
		// Seven rounds one second apart, so a party lasts about seven seconds.
		for (int i = 0; i < 7; i++)
		{
			ParticleManager.instance.SpawnExperiencePartyMode(exp);
			
			yield return new WaitForSeconds(1);
		}
		EndParty();
		StopCoroutine(PartyStickerPopper());
	}
	public void EndParty()
	{
		CameraDrag.Locked=false;
		CanvasManager.instance.evoButton.interactable = true;
		CanvasManager.instance.InteractableButtons(true);
		CanvasManager.instance.realBookButton.interactable = true;
		CanvasManager.instance.EnableActivitiesUI(true);
		CanvasManager.instance.mainUI.SetActive(true);
		Pearltle.canOpen = true;
		partyAnim.SetTrigger("Exit");
		SpriteController.instance.ChangeAnimationTo("Dance", false);
		PetBehaviour.instance.ResumeMoving();
		StartCoroutine(partyMus.StopPartyMusic());
	}
}
