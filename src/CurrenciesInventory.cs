/*
 * Stores money and pearls in PlayerPrefs; both properties read and write the stored value
 * directly, so a missing key reads as 0 and no cached copy needs syncing.
 */
using UnityEngine;

public class CurrenciesInventory : MonoBehaviour
{
    private const string moneyValueKey = "MONEY_AMMOUNT_";
    private const string pearlsValueKey = "PEARLS_AMMOUNT_";


    #region Getters/Setters

    public int money {
        get {
            return PlayerPrefs.GetInt(moneyValueKey);
        }
            
        set {
            PlayerPrefs.SetInt(moneyValueKey, value);
        }
    }

    public int pearls {
        get {
            return PlayerPrefs.GetInt(pearlsValueKey);
        }

        set {
            PlayerPrefs.SetInt(pearlsValueKey, value);
        }
    }

    #endregion

    public void AddMoney(int quantity) {
        // The setter already saved the sum; the next line writes the same value again.
        money += quantity;
        PlayerPrefs.SetInt(moneyValueKey, money);
    }
    
    public void SubstractMoney(int quantity) {
        // No lower bound: subtracting more than is held stores a negative amount.
        money -= quantity;
        PlayerPrefs.SetInt(moneyValueKey, money);
    }

    public void AddPearls(int quantity) {
        pearls += quantity;
        PlayerPrefs.SetInt(pearlsValueKey, pearls);
    }

    public void SubstractPearls(int quantity) {
        pearls -= quantity;
        PlayerPrefs.SetInt(pearlsValueKey, pearls);
    }
}
