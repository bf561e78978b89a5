using UnityEngine;

/// <summary>
/// Turns its own GameObject on or off; mRenderer holds the sprite that HabitatItemController
/// reports for this item.
/// </summary>
public class HabitatItem : MonoBehaviour
{
    public SpriteRenderer mRenderer;

    public void TurnOn()
    {
        gameObject.SetActive(true);
    }
    public void TurnOff()
    {
        gameObject.SetActive(false);
    }
}
