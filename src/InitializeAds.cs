/*
 * Has an empty Awake, so attaching it changes no behaviour.
 */
using UnityEngine;

public class InitializeAds : MonoBehaviour {
	void Awake () {
	}
}
