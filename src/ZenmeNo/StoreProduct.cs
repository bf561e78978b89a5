/*
 * Shows the localized price of the store product at _products[index] in an optional text label,
 * and forwards purchases to ZenmeNoManager by that index. Start and UpdateStorePrice show a
 * placeholder and start a coroutine that polls each frame until the store is ready. ForceProduct
 * swaps the index and fills the price at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using System;
using TMPro;

namespace ZenmeNo
{
    public class StoreProduct : MonoBehaviour
    {
        public int index;

        public TextMeshProUGUI text;

        private string id;
        Product product;

        //Start inicializa siempre y cuando este activado el GameObject
        public void Start()
        {
            if (text != null)
            {
                text.text = "--";
            }
            
            StartCoroutine(SetProductPrice());
           
               
        }

        public void ForceProduct(int Index)
        {
            // Stopping a pending SetProductPrice keeps it from later overwriting the label with
            // the old index's price; this path reads the static store controller directly, so the
            // store must already be initialized.
            StopAllCoroutines();
            index = Index;
            
            if (text != null)
            {
                text.text = "--";
            }

            id = ZenmeNoManager._products[index];
            product = ZenmeNoManager.m_StoreController.products.WithID(id);
            Debug.Log(string.Format("Set price of {0}", product.metadata.localizedTitle));

            if (text != null && product != null)
            {
                text.text = string.Format("{0}", product.metadata.localizedPriceString);
            }
        }

        public string GetCurrentProductName()
        {
            return ZenmeNoManager.instance.GetProductNameByIndex(index);
        }

        IEnumerator SetProductPrice()
        {
            // Yielding null re-checks once per frame, so the label keeps the placeholder until
            // initialization succeeds.
            while (!ZenmeNoManager.instance.IsInitialized())
            {
                yield return null;
            }

            id = ZenmeNoManager._products[index];
            product = ZenmeNoManager.m_StoreController.products.WithID(id);
            Debug.Log(string.Format("Set price of {0}", product.metadata.localizedTitle));

            if (text != null && product != null)
            {
                text.text = string.Format("{0}", product.metadata.localizedPriceString);
            }

        }

        public void UpdateStorePrice()
        {
            StopAllCoroutines();

            if (text != null)
            {
                text.text = "--";
            }

            StartCoroutine(SetProductPrice());
        }

        public void BuyProductID()
        {
            ZenmeNoManager.instance.BuyProductID(index);
        }

    }
}
