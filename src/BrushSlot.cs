/*
 * A buyable color slot: Enable stores a color and shows its brush sprite and price. A tap spends
 * Price coins, flies the brush sprite to the evolution image and then applies the color, or opens
 * the shop when the purchase fails.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BrushSlot : MonoBehaviour
{
    public Image brushRenderer;
    public TextMeshProUGUI priceLabel;
    public GameObject Lock;

    public eAxolType color;
    public int Price = 100;
    public Color LockedColor;

    public void Enable(eAxolType colorToDraw)
    {
        gameObject.SetActive(true);
        color = colorToDraw;
        Draw(color);
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }

    private void Draw(eAxolType Color)
    {
        // Reads the color field, not the parameter; Enable sets the field just before this call.
        brushRenderer.sprite = ColorDataController.GetSprite(color);
        priceLabel.text = Price.ToString();
    }

    public void OnBrushTap()
    {
        if (Inventory.PurchaseWithCoins(Price))
        {
            ParticleManager.instance.SpawnParticle(transform.position, brushRenderer.sprite, ExperienceBehaviour.instance.evoStrongestImage.transform, OnColorChanged);

            
        }
        else
        {
            CanvasManager.instance.OpenShop();
        }
    }

    private void OnColorChanged()
    {
        AxolotlEvolution.SetAxolotlIdentifier(color);
        ExperienceBehaviour.instance.CallColorBreak();
        // Hides the grandparent object, and this slot with it.
        transform.parent.parent.gameObject.SetActive(false);
    }
}
