/*
 * Enumerates four currency kinds, with coin as 0 and the default.
 */
using UnityEngine;

public enum eCurrencyType{
	coin,
	gem,
	fiat,
	free

}
