/*
 * Lists four tutorial steps in declared order, valued 0 to 3.
 */
using UnityEngine;

public enum eChestTutotrialStep{
	TAP_TRAVEL_BUTTON,
	WAITFOR_TRAVEL,
	TAKE_TREASURE,
	ENDTUTORIAL
}
