/*
 * Confirms a gem purchase of the chest slot chosen earlier through TryPurchaseChest, unlocking it
 * on success and opening the shop otherwise.
 */
using UnityEngine;

public class ChestPurchaser : MonoBehaviour
{
    private ChestSlot slotToPurchase;
    public int SlotPrice = 5;
    public void TryPurchaseChest(ChestSlot slot)
    {
        slotToPurchase = slot;
        gameObject.SetActive(true);
    }

    public void ConfirmPurchase()
    {
        Debug.Log(ChestController.isSlotUnlocked(slotToPurchase.id));
        // Gems are charged only after the slot checks pass. Any failure, including a slot that is
        // already unlocked, opens the shop, and the window closes either way.
        if (slotToPurchase != null && !ChestController.isSlotUnlocked(slotToPurchase.id) && Inventory.PurchaseWithGems(SlotPrice))
        {
            ChestController.UnlockChest(slotToPurchase.id);
        }
        else
        {
            CanvasManager.instance.OpenShop();
        }
        Close();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
