/*
 * Declares three chest types; Normal is 0 and the default value.
 */
using UnityEngine;

public enum eChestTypes{
	Normal,
	Child,
	Adult
}
