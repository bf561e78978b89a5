/*
 * Enumerates four chest slot states; Empty is 0, the default value.
 */
using UnityEngine;

public enum eChestSlotState{
	Empty,
	Brewing,
	Ready,
	Locked
}
