/*
 * Defines reward kinds, with none as 0, and a language-to-flag-sprite pairing.
 */
using UnityEngine;

[SerializeField]
public enum e_TypeOfReward{
	none,
	give50Coins,
	getCatBack,
	getotherReward
}


/// <summary>
/// Serializable so Unity can store it in inspector fields.
/// </summary>
[System.Serializable]
public struct languageFlag{
	public SystemLanguage language;
	public Sprite flag;
}
