/*
 * Exposes a public method that deactivates the GameObject this component sits on.
 */
using UnityEngine;

public class DeactivateCircleMenu : MonoBehaviour
{
    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
