/*
 * Declares nine color names, valued 0 (Blue) through 8 (Yellow).
 */
using UnityEngine;

public enum eColor{
	Blue,
	Brown,
	Green,
	Orange,
	Pink,
	Purple,
	Red,
	Teal,
	Yellow
}
