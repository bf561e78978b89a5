using UnityEngine;

/// <summary>
/// Build indexes of the scenes, in load order.
/// </summary>
public enum eSceneIndex{
	SPLASH = 0,
	GAME = 1
}
