using System.Collections.Generic;
using UnityEngine;
using ZenmeNo;
using UnityEngine.Purchasing;
using UnityEngine.Analytics;

public class StoreUI : MonoBehaviour
{
    private void Start()
    {
        ZenmeNoManager.successCall += PurchaseCompleted;
    }

    private void OnDestroy()
    {
        ZenmeNoManager.successCall -= PurchaseCompleted;
    }

    public void TransformGemsToCoins(Transform caller)
    {
        if (Inventory.PurchaseWithGems(1))
        {
            Inventory.AddCoins(300);
        }
    }

    public void TriggerTestStorePurcaseGems(StoreButtonUI caller)
    {
        caller.CalLReward();
    }

    private void PurchaseCompleted(Product product)
    {
        Debug.LogWarning("HEY; IAP's REWARDS ARE RANDOM!!!");
        if (!gameObject.activeInHierarchy)
            return;
        int storeProduct = ZenmeNoManager.GetIndexWithID(product);
        
        if (!PlayerPrefs.HasKey("FirstPurchase"))
        {
            PlayerPrefs.SetInt("FirstPurchase", 1);
            var _eventName = "FirstPurchase";
            var parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("DaysAfterFirstLogin", (UnbiasedTime.Instance.Now() - DateEvents.GetDate("FirstLogin")).Days);
            parameters.Add("Type", storeProduct <= 2 ? "Normal" : storeProduct <= 6 ? "Special Deal" : "Other");
            parameters.Add("Index", storeProduct);
            Analytics.CustomEvent(_eventName, parameters);
        }
        switch (storeProduct)
        {
            case 0:
                Inventory.AddGem(20);
                break;
            case 1:
                Inventory.AddGem(50);
                Inventory.AddCoins(0);
                break;
            case 2:
                Inventory.AddGem(100);
                Inventory.AddCoins(0); //Mejor valorada la precio esta el normal no el cofre
                break;
            case 3: //Case de las monedas, se añaden aqui debido a una mala practica del IAP
                Inventory.AddGem(500);
                Inventory.AddCoins(9000);
                break;
            case 4: //Case de las gemas, se añaden aqui debido a una mala practica del IAP
                Inventory.AddGem(1);
                break;
            case 5: //Case de las gemas, se añaden aqui debido a una mala practica del IAP
                Inventory.AddGem(1);
                break;
            case 6: //Case de las gemas, se añaden aqui debido a una mala practica del IAP
                Inventory.AddGem(1);
                break;
            
        }
    }
}
