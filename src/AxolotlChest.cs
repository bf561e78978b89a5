/*
 * Shows a chest sprite and, once armed, waits for one tap: the handler unsubscribes itself,
 * finishes the treasure hunt if the chest is being carried, and hides the chest.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AxolotlChest : MonoBehaviour
{
    public SpriteRenderer chestRenderer;

    public void TriggerChestInteraction()
    {
        PetInput.TapInput += RedeemChest;
    }

    public void EnableVisual(Sprite sprite = null)
    {
        if (sprite != null) chestRenderer.sprite = sprite;

        gameObject.SetActive(true);
    }

    private void RedeemChest(PointerEventData data)
    {
        PetInput.TapInput -= RedeemChest;
        if(TreasureHuntBehaviour.instance.CarriesChest)
        {
            TreasureHuntBehaviour.instance.Finish();
        }
        gameObject.SetActive(false);
    }
}
