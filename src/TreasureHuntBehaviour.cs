/*
 * Runs the treasure-hunt trip: opening the panel, paying for travel, moving the pet up and then
 * down to a treasure cove, and redeeming the chest when the panel finishes. Travel charges
 * travelCost coins, hides the main UI and sends the pet 25 units up. OnTargetFound then sends it
 * down to the cove, and OnWaitForChest marks the chest as carried. Finish calls RedeemChest, which
 * unlocks a random item when a chest is carried and otherwise restores the UI. Chest tutorial
 * steps play along the way until the tutorial's PlayerPrefs key exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TreasureHuntBehaviour : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start only if still null, so the first instance to start keeps it.
	/// </summary>
	public static TreasureHuntBehaviour instance;

	public int travelCost = 50;

	public UnityEvent onTriggerTravelEvent;
	public UnityEvent onFinishTravelEvent;

	public Button treasureHuntButton;
	public Animator buttonAnimator;
	public bool CarriesChest;
	public bool isTraveling;

	//TRIGGERS CONTROLLER
	private int[] ChestTimes = new int[] { 1, 3, 5, 5, 6, 7, 10, 12, 15, 18, 20, 25, 30, 35 };

	public float value;

	public LoveBehaviour lovBehRef;
	public HungerBehaviour hungBehRef;

	public GameObject fullChestPopUp;

	public Transform treasureCovePos;
	public GameObject treasureCove;

	public Transform bubblesTrans;

	// Start is called before the first frame update
	void Start()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void EnableButton()
	{
		if (AxolotlStats.CheckFullStats())
		{
			treasureHuntButton.gameObject.SetActive(true);
		}
	}

	public void Trigger()
	{
		gameObject.SetActive(true);
		MiniGameMenu.canOpen = false;

		// The first tutorial step plays only before the chest tutorial is completed and while it
		// is at step 1 or earlier.
		if (!PlayerPrefs.HasKey(TutorialManager.chestTutorialKey) && ChestTutorial.instance.currentStep <= 1)
		{
			ChestTutorial.instance.PlayStep(eChestTutotrialStep.TAP_TRAVEL_BUTTON);
		}
		// Ends running love, hunger and cleaning events before the hunt panel opens.
		lovBehRef.FinishEvents();
		hungBehRef.Finish();
		CleanBehaviour.instance.FinishEvents();
		buttonAnimator.SetBool("Enter", true);
		buttonAnimator.SetBool("Exit", false);
	}

	public void Finish()
	{
		MiniGameMenu.canOpen = true;
		RedeemChest();
		Pearltle.canOpen = true;
	}

	public void Travel()
	{
		// CanPurchaseTravel spends the coins as part of the check; without enough coins, the shop
		// opens instead.
		if (CanPurchaseTravel())
		{
			lovBehRef.FinishEvents();
			hungBehRef.Finish();
			CleanBehaviour.instance.FinishEvents();
			MiniGameMenu.canOpen = false;

			PetBehaviour.instance.CallCenterAxolotl(null);
			CloseUI(false);

			buttonAnimator.SetBool("Enter", false);
			buttonAnimator.SetBool("Exit", true);

			CanvasManager.instance.InteractableButtons(false);

			isTraveling = true;

			CameraDrag.instance.EnableFollow();
			// Moves the pet straight up by 25 units at speed 0.015 and calls OnTargetFound on
			// arrival; value is reset for this trip.
			PetBehaviour.instance.CallTargetMovement(new Vector3(PetBehaviour.instance.transform.position.x, PetBehaviour.instance.transform.position.y + 25f, PetBehaviour.instance.transform.position.z), 0.015f, OnTargetFound);
			value = 0;

			if (!PlayerPrefs.HasKey(TutorialManager.chestTutorialKey))
			{
				ChestTutorial.instance.PlayStep(eChestTutotrialStep.WAITFOR_TRAVEL);
			}
		}
		else
		{
			CanvasManager.instance.OpenShop();
		}
	}

	void CloseUI(bool status)
	{
		CanvasManager.instance.EnableActivitiesUI(status);
		CanvasManager.instance.mainUI.SetActive(status);
		// Pearltle stays closed whichever status is passed; RedeemChest and Finish reopen it.
		Pearltle.canOpen = false;
	}

	bool CanPurchaseTravel()
	{
		if (Inventory.CanUseCoins(travelCost))
		{
			Inventory.PurchaseWithCoins(travelCost);
			return true;
		}
		return false;
	}

	IEnumerator CloseBFD()
	{
		yield return new WaitForSeconds(1);
		buttonAnimator.SetBool("Enter", false);
		buttonAnimator.SetBool("Exit", true);
		StopCoroutine(CloseBFD());
	}

	void OnTargetFound()
	{
		// Keeps the pet's x and z, lowers it to the cove's height at the slower speed 0.005, then
		// calls OnWaitForChest.
		PetBehaviour.instance.CallTargetMovement(new Vector3(PetBehaviour.instance.transform.position.x, treasureCovePos.position.y, PetBehaviour.instance.transform.position.z), 0.005f, OnWaitForChest);
		PetBehaviour.instance.Chest.EnableVisual(null);
		treasureCove.SetActive(true);
		// Lines the bubbles up horizontally with the camera.
		bubblesTrans.position = new Vector3(Camera.main.transform.position.x, bubblesTrans.position.y, bubblesTrans.position.z);

		WorldItemsManager.startBFDShowItemRoutine = true;

		StartCoroutine(WaitSound());
	}

	IEnumerator WaitSound()
	{
		yield return new WaitForSeconds(0.2F);

		AudioManager.instance.PlaySound(eSoundClips.burbujasTrepando);
	}

	void OnWaitForChest()
	{
		CarriesChest = true;

		PetBehaviour.instance.Chest.TriggerChestInteraction();
	}

	public void RedeemChest()
	{
		// CarriesChest is set only by OnWaitForChest and cleared here, so each trip redeems at
		// most one chest.
		if (CarriesChest)
		{
			int itemPosition = ItemController.GetRandomItem();
			CanvasManager.instance.BfdChest.TriggerBFD(itemPosition);
			ItemController.UnlockItem(itemPosition, 0);
			Pearltle.canOpen = true;
			CarriesChest = false;

			if (!PlayerPrefs.HasKey(TutorialManager.chestTutorialKey))
			{
				ChestTutorial.instance.PlayStep(eChestTutotrialStep.TAKE_TREASURE);
			}
		}
		else
		{
			// With no chest, the buttons and main UI hidden by Travel come back.
			CanvasManager.instance.InteractableButtons(true);
			Pearltle.canOpen = true;
			CloseUI(true);
		}
	}

	private void OnChestDeliver()
	{
		Finish();
		CanvasManager.instance.InteractableButtons(true);
	}

	public void DisableButton()
	{
		gameObject.SetActive(false);
	}
}
