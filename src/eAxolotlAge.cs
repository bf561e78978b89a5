/*
 * Declares five age stages valued 0 (EGG) to 4 (FREE), and four stat kinds.
 */
using UnityEngine;

public enum eAxolotlAge{
	EGG,
	BABY,
	CHILD,	
	ADULT,
	FREE
}

public enum eAxolotlStat{
	LOVE, SLEEP, FOOD, CLEAN
}
