using UnityEngine;

/// <summary>
/// The pet's colour variants, numbered from 0 (the default colour, always unlocked) to match
/// Skinner's axolotls, eggs and materials; RANDOM records a pick that unlocked nothing new.
/// </summary>
public enum eAxolType{
	Blue,
	Brown,
	Green,
	Orange,
	Pink,
	Purple,
	Red,
	Teal,
	RANDOM
}
