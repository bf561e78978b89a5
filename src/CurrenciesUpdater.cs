/*
 * Forwards money and pearl changes to a CurrenciesInventory, then shows the new stored total in
 * the matching label; labels change only through these four methods.
 */
using UnityEngine;
using TMPro;

public class CurrenciesUpdater : MonoBehaviour
{
    public CurrenciesUpdater instance;

    public CurrenciesInventory inventory;

    public TextMeshProUGUI moneyLabel;
    public TextMeshProUGUI pearlsLabel;

    public void AddMoney(int quantity) {
        inventory.AddMoney(quantity);
        UpdateLabel(moneyLabel, inventory.money);
    }

    public void SubstractMoney(int quantity) {
        inventory.SubstractMoney(quantity);
        UpdateLabel(moneyLabel, inventory.money);
    }

    public void AddPearls(int quantity) {
        inventory.AddPearls(quantity);
        UpdateLabel(pearlsLabel, inventory.pearls);
    }

    public void SubstractPearls(int quantity) {
        inventory.SubstractPearls(quantity);
        UpdateLabel(pearlsLabel, inventory.pearls);
    }

    private void UpdateLabel(TextMeshProUGUI label, int quantity) {
        // Plain integer text, so 1500 shows as "1500".
        label.text = quantity.ToString();
    }
}
