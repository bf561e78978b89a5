/*
 * Hides the assigned alert object whenever OnTap is invoked.
 */
using UnityEngine;

public class AlertEnabler : MonoBehaviour {

    public GameObject AlertImage;
    public void OnTap()
    {
        AlertImage.gameObject.SetActive(false);
    }
}
