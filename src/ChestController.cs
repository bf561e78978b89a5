/*
 * Keeps each chest slot's state in PlayerPrefs and tells slot views about changes through static
 * events. State is never stored as such: GetSlotState derives it from which keys exist for an
 * index and from the saved open date compared with UnbiasedTime. SetChest, EmptyChest and
 * UnlockChest write those keys and then raise the matching event, which ChestSlot instances handle
 * by redrawing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ChestController {
    public delegate void ChestTrigger ( int SlotID );

	public static event ChestTrigger OnSlotFilled;
	public static event ChestTrigger OnSlotEmptied;
    public static event ChestTrigger OnSlotUnlocked;
	
	/// <summary>
	/// Each key gets the slot index appended, so slot 2's item is stored under "CHEST_SLOT_2".
	/// </summary>
	private static string ChestSlotTypeKey = "CHEST_SLOT_TYPE_";
    private static string ChestSlotDateKey = "CHEST_SLOT_DATE_";
    private static string ChestSlotLockKey = "CHEST_SLOT_UNLOCKED_";
    private static string ChestSlotKey = "CHEST_SLOT_";

	/// <summary>
	/// Keyed by ChestSlot.id; AddChest replaces a slot registered under the same id (the scene
	/// loaded again).
	/// </summary>
	private static Dictionary<int, ChestSlot> ActiveChests =  new Dictionary<int, ChestSlot> ();

	private static int TotalChests = 3;

    public static void AddChest( ChestSlot slot ) {
        ActiveChests[slot.id] = slot;
    }

	/// <summary>
	/// Checks ids 0 to TotalChests - 1 by dictionary lookup, so it expects slots registered under
	/// exactly those ids.
	/// </summary>
	public static bool AreChestsFull () {
		for ( int i = 0; i < ChestController.TotalChests; i++ ) {
			if ( ChestController.ActiveChests [ i ].isEmpty == true ) {
				return false;
			}
		}

		return true;
	} 

    public static ChestSlot GetFreeChestSlot() {
        // Returns the first unlocked empty slot in whatever order the dictionary enumerates, or
        // null when no registered slot qualifies.
        foreach ( var item in ActiveChests ) {
            if ( item.Value.isUnlocked && item.Value.isEmpty ) {
                return item.Value;
            }
        }

        return null;
    }

	public static eChestSlotState GetSlotState ( int index ) {
		// The order of checks sets priority: Locked wins, then Empty, then the date decides. The
		// comparison is strict, so at the exact open time the chest is still Brewing.
		if ( ChestController.isSlotUnlocked ( index ) ) {
			if ( ChestController.isSlotFilled ( index ) ) {
                if ( UnbiasedTime.Instance.Now() > ChestController.GetChestOpenDate( index ) ) {
                    return eChestSlotState.Ready;
                }
                else {
                    return eChestSlotState.Brewing;
                }
			}
            else {
                return eChestSlotState.Empty;
            }
		}
        else {
            return eChestSlotState.Locked;
        }
	}

	public static bool isSlotUnlocked ( int index ) {
		// Slot 0 counts as unlocked with no key; other slots need the lock key to exist, whatever
		// value it holds.
		return index == 0 || PlayerPrefs.HasKey ( ChestController.ChestSlotLockKey + index );
	}

	public static bool isSlotFilled ( int index ) {
		return PlayerPrefs.HasKey ( ChestController.ChestSlotKey + index );
	}

	public static int GetChestItem ( int index ) {
		return PlayerPrefs.GetInt ( ChestController.ChestSlotKey + index );
	}

    public static eChestTypes GetChestType ( int index ) {
        return (eChestTypes)PlayerPrefs.GetInt ( ChestController.ChestSlotTypeKey + index );
    }

    public static DateTime GetChestOpenDate ( int index ) {
        return DateEvents.GetDate ( ChestController.ChestSlotDateKey + index );
    }

	/// <summary>
	/// Overwrites any chest already in the slot; the event fires only after all three values are
	/// written, so handlers read the new state.
	/// </summary>
	public static void SetChest ( int index, eChestTypes type, int ItemID, DateTime OpenTime ) {
		PlayerPrefs.SetInt ( ChestController.ChestSlotTypeKey + index, (int)type );
		PlayerPrefs.SetInt ( ChestController.ChestSlotKey + index, ItemID );
        DateEvents.UpdateDatePair ( ChestController.ChestSlotDateKey + index, OpenTime );

		if ( ChestController.OnSlotFilled != null) {
			ChestController.OnSlotFilled ( index );
		}
	}

	public static void EmptyChest ( int index ) {
		// The type key stays; only the item key decides whether the slot is filled.
		PlayerPrefs.DeleteKey ( ChestController.ChestSlotKey + index );
        DateEvents.UpdateDatePair( ChestController.ChestSlotDateKey + index, DateTime.MinValue );

		if ( ChestController.OnSlotEmptied != null ) {
			ChestController.OnSlotEmptied ( index );
		}
	}

    public static void UnlockChest ( int index ) {
        PlayerPrefs.SetInt ( ChestController.ChestSlotLockKey + index, 1 );

        if ( ChestController.OnSlotUnlocked != null ) {
            ChestController.OnSlotUnlocked ( index );
        }
    }
}
