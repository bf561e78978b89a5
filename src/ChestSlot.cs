/*
 * Draws one chest slot and handles taps on it. On Start it registers with ChestController under
 * its id and subscribes to the controller's events; each event for this id calls DrawChest, which
 * reads the derived state and sets sprite, timer and pop-up. While a chest brews, FixedUpdate
 * refreshes the countdown and switches the pop-up to its ready group once the open time passes.
 * OnTap dispatches on the same state: ready chests open, brewing ones open through an ad or 100
 * coins, locked slots go to the purchaser.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Analytics;

public class ChestSlot: MonoBehaviour {
    public int id;

	public Sprite LockedSprite;
	public Sprite ChestSprite;
    public Sprite emptySlot;

	public Image ChestRenderer;

    public TextMeshProUGUI TimerLabel;
    

	public GameObject PopUp;
    public TextMeshProUGUI priceLabel;
    public GameObject AdGroup;
    public GameObject GoldGroup;
    public GameObject ReadyGroup;

    public ChestPurchaser purchaser;
    public Animator chestAnim;
   

    /// <summary>
    /// Cached only when the slot is drawn as Brewing; until then it holds DateTime.MinValue, so
    /// FixedUpdate treats a filled slot as already ready.
    /// </summary>
    private DateTime openTime;

    /// <summary>
    /// Game time before which FixedUpdate skips the countdown, limiting label updates to about once
    /// a second.
    /// </summary>
    private float lastTriggerTime = 0;


	/// <summary>
	/// True only in the Empty state; a locked slot is not empty.
	/// </summary>
	public bool isEmpty {
		get {
			return ChestController.GetSlotState ( id ) == eChestSlotState.Empty;
		}
	}

    public bool isUnlocked {
        get {
            return ChestController.isSlotUnlocked ( id );
        }
    }

	private void Start() {
		ChestController.AddChest ( this );

		ChestController.OnSlotEmptied += ChestController_OnSlotEmptied;
		ChestController.OnSlotFilled += ChestController_OnSlotFilled;
        // Unlocking only needs a redraw, so it shares the emptied handler.
        ChestController.OnSlotUnlocked += ChestController_OnSlotEmptied;

		DrawChest ();
	}

	private void OnDestroy() {
		// The events are static and would otherwise keep calling into this destroyed slot.
		ChestController.OnSlotEmptied -= ChestController_OnSlotEmptied;
		ChestController.OnSlotFilled -= ChestController_OnSlotFilled;
		ChestController.OnSlotUnlocked -= ChestController_OnSlotEmptied;
	}

	private void ChestController_OnSlotEmptied (int slotID) {
		if ( id == slotID ) {
			DrawChest ();
		}
	}

	private void ChestController_OnSlotFilled (int slotID) {
		if ( id == slotID ) {
			DrawChest ();
		}
	}

	public eChestSlotState state {
		get {
			return ChestController.GetSlotState ( id );
		}
	}

	private void DrawChest () {
		switch ( ChestController.GetSlotState ( id ) ) {
			case eChestSlotState.Empty:
				DrawEmptySlot ();
				break;
			case eChestSlotState.Brewing:
                openTime = ChestController.GetChestOpenDate ( id );
                DrawBrewingSlot ();
				break;
			case eChestSlotState.Locked:
				DrawLockedSlot ();
				break;
			case eChestSlotState.Ready:
				DrawReadySlot ();
				break;
			default:
				break;
		}
	}

	private void DrawReadySlot () {
        TimerLabel.gameObject.SetActive ( false );
        ChestRenderer.sprite = ChestSprite;
        PopUp.SetActive ( false );

	}

	private void DrawBrewingSlot () {
        TimerLabel.gameObject.SetActive ( true );
        ChestRenderer.sprite = ChestSprite;

        PopUp.SetActive ( true );
        // Roughly half the time the pop-up offers an ad, else the coins.
        if (UnityEngine.Random.Range(0, 100) < 50)
        {
            AdGroup.SetActive(true);
            GoldGroup.SetActive(false);
            ReadyGroup.SetActive(false);
        }
        else
        {
            GoldGroup.SetActive(true);
            AdGroup.SetActive(false);
            ReadyGroup.SetActive(false);
            chestAnim.SetBool("Ready Chest", false);
        }
    }

	private void DrawLockedSlot () {
		TimerLabel.gameObject.SetActive (false);
        ChestRenderer.sprite = LockedSprite;

		PopUp.SetActive ( false );
	}

	private void DrawEmptySlot () {
        TimerLabel.gameObject.SetActive ( false );
        ChestRenderer.sprite = emptySlot;
        chestAnim.SetBool("Ready Chest", false);
        PopUp.SetActive ( false );
	}

	private void FixedUpdate () {
		if ( isEmpty == false && isUnlocked && lastTriggerTime < Time.time ) {
			if ( UnbiasedTime.Instance.Now() < openTime ) {
				TimeSpan DiffTime = openTime - UnbiasedTime.Instance.Now();
                // "F0" rounds to whole seconds, so 89.6 seconds left shows as "90s".
                TimerLabel.text = DiffTime.TotalSeconds.ToString ( "F0" ) + "s";

                lastTriggerTime = Time.time + 1f;
			}
			else {
                // The ready group's active flag guards this block, so the switch and the animation
                // flag are set once rather than on every fixed step.
                if ( ReadyGroup.activeInHierarchy == false ) {
                    AdGroup.SetActive ( false );
                    GoldGroup.SetActive ( false );
                    ReadyGroup.SetActive ( true );
                    chestAnim.SetBool("Ready Chest", true);

                    PopUp.SetActive ( true );

                    TimerLabel.text = string.Empty;
                }
			}
		}
	}

	private void Open () {
        Debug.Log("Giving item: " + ChestController.GetChestItem(id) + " type: " + ChestController.GetChestType(id).ToString());
		CanvasManager.instance.BfdChest.TriggerBFD( ChestController.GetChestItem( id ) );
        ItemController.UnlockItem( ChestController.GetChestItem( id ), 0 );
        // Must come after the reads above: it deletes the item key, after which GetChestItem would
        // return 0.
        ChestController.EmptyChest ( id );
    }

    private void TryOpenWithCoins() {
        // Takes 100 coins and opens when affordable; otherwise the shop opens and the chest keeps
        // brewing.
        if ( Inventory.PurchaseWithCoins ( 100 ) ) {
            Open();
        }
        else {
            CanvasManager.instance.OpenShop();
            Debug.Log ( "Not enough coins to speed ur chest!" );
        }
    }

    private void TryOpenWithAds() {
        // Open is handed over as the callback; this method does not open the chest itself.
        HyperAds.instance.ShowRewardedVideo(e_TypeOfReward.none, Open);
    }

	public void OnTap () {
		switch ( ChestController.GetSlotState ( id ) ) {
			case eChestSlotState.Empty:
				Debug.Log ( "Gather maps to send ur axolotl" );
				break;
			case eChestSlotState.Ready:
				Open ();
				break;
			case eChestSlotState.Brewing:
                // Follows the group DrawBrewingSlot picked for this slot.
                if ( AdGroup.activeInHierarchy ) {
                    TryOpenWithAds ();
                }
                else {
                    TryOpenWithCoins ();
                }
				break;
			case eChestSlotState.Locked:
                Debug.Log ( "Pay coins to unlock the chestslot" );
                purchaser.TryPurchaseChest( this );
				break;
			default:
				break;
		}
	}

}
