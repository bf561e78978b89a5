/*
 * Declares two theft types, anything as 0 and anything1 as 1.
 */
using UnityEngine;

public enum eTheftTypes{
	anything,
	anything1
}
