/*
 * Runs Unity IAP for seven consumable store products through one static store controller shared by
 * every instance. Awake starts initialization once; OnInitialized stores the controller and
 * extension provider, and OnInitializeFailed clears the in-progress flag. BuyProductID starts a
 * purchase by its index in _products, and the store answers later in ProcessPurchase or
 * OnPurchaseFailed, which raise successCall or failCall and hide the IAPLoading overlay. Listeners
 * map a product back to its index with GetIndexWithID, so the order of _products is part of the
 * contract with them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Analytics;
using UnityEngine.Purchasing.Security;

namespace ZenmeNo
{
    public class ZenmeNoManager : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Signature shared by successCall and failCall; subscribers get the Product the store
        /// reported.
        /// </summary>
        public delegate void ZenmeNoEvent(Product product);

        /// <summary>
        /// Static, so subscribers attach without a manager reference and must unsubscribe when
        /// destroyed; raised from ProcessPurchase before the purchase is returned as complete.
        /// </summary>
        public static event ZenmeNoEvent successCall;
        public static event ZenmeNoEvent failCall;

        /// <summary>
        /// Static, so the initialized store survives scene loads and later managers skip
        /// initialization; it stays null until OnInitialized runs.
        /// </summary>
        public static IStoreController m_StoreController;
        /// <summary>
        /// Extension provider, used for the Apple restore extension and the introductory price
        /// lookup.
        /// </summary>
        static IExtensionProvider m_StoreExtensionProvider;
        /// <summary>
        /// Set by the first Awake only; ProcessPurchase and OnPurchaseFailed hide the overlay
        /// through this instance, not through the object receiving the callback.
        /// </summary>
        public static ZenmeNoManager instance;

        /// <summary>
        /// Each id in _products is this prefix joined to one of the short names below.
        /// </summary>
        public const string PRODUCTS_PREFIX = "com.rensavia.axolochi.";

        public const string PRODUCT_GEMPACK_1 = "pearlpack1";
        public const string PRODUCT_GEMPACK_2 = "pearlpack2";
        public const string PRODUCT_GEMPACK_3 = "pearlpack3";
        public const string PRODUCT_SPECIALDEAL_1 = "specialdeal";
        public const string PRODUCT_SPECIALDEAL_2 = "deal1";
        public const string PRODUCT_SPECIALDEAL_3 = "deal2";
        public const string PRODUCT_SPECIALDEAL_4 = "gems1";

        /// <summary>
        /// Key given to the Google Play configuration in InitializePurchasing.
        /// </summary>
        static string _publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

        /// <summary>
        /// True from the call to UnityPurchasing.Initialize until either result callback, so a
        /// second InitializePurchasing during that time returns at once.
        /// </summary>
        public static bool isInitializing = false;
        //Google new Configs
        public static string[] _products = new string[]{   PRODUCTS_PREFIX+PRODUCT_GEMPACK_1,
                                                            PRODUCTS_PREFIX+PRODUCT_GEMPACK_2,
                                                            PRODUCTS_PREFIX+PRODUCT_GEMPACK_3,
                                                            PRODUCTS_PREFIX+PRODUCT_SPECIALDEAL_1,
                                                            PRODUCTS_PREFIX+PRODUCT_SPECIALDEAL_2,
                                                            PRODUCTS_PREFIX+PRODUCT_SPECIALDEAL_3,
                                                            PRODUCTS_PREFIX+PRODUCT_SPECIALDEAL_4
        };    
        
        /// <summary>
        /// Only the first manager becomes instance; a later one still runs Awake but skips
        /// initialization once the static controller is set, or is turned back by isInitializing
        /// while it is pending.
        /// </summary>
        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }

            if (m_StoreController == null)
            {
                Debug.Log("HERE");
                InitializePurchasing();
            }
        }

        public GameObject IAPLoading;

        /// <summary>
        /// Builds the product catalog and hands it to Unity IAP; the result comes back
        /// asynchronously to OnInitialized or OnInitializeFailed on this object, which is the
        /// IStoreListener.
        /// </summary>
        public void InitializePurchasing()
        {
            if (IsInitialized() || isInitializing)
            {
                Debug.Log("ZenmeNo Aleady Initialized");
                return;
            }

            isInitializing = true;

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            for (int i = 0; i < _products.Length; i++)
            {
                if(i == 11)
                    builder.AddProduct(_products[i], ProductType.Subscription);
                else
                    builder.AddProduct(_products[i], ProductType.Consumable);
            }
            builder.Configure<IGooglePlayConfiguration>().SetPublicKey(_publicKey);

            // Initialize returns before the store answers, so IsInitialized stays false until
            // OnInitialized.
            UnityPurchasing.Initialize(this, builder);
        }

        public bool IsInitialized()
        {
            // Both references are assigned together in OnInitialized, so they are either both set
            // or both null.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        /// <summary>
        /// productIndex must be 0 to 6 or the array read throws; a product that is missing or not
        /// purchasable is ignored without a log, and the overlay appears only outside the editor,
        /// to be hidden by ProcessPurchase or OnPurchaseFailed.
        /// </summary>
        public void BuyProductID(int productIndex)
        {
            string productId = _products[productIndex];

            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    m_StoreController.InitiatePurchase(product);
                    if (!Application.isEditor && IAPLoading != null)
                        IAPLoading.SetActive(true);
                }
            }
            else
            {
                Debug.Log("ZenmeNo BuyProductID FAIL. Not initialized.");
            }
        }

        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google.
        // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...

            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.

                Debug.Log("ZenmeNo RestorePurchases FAIL. Not initialized.");
                return;
            }

            // If we are running on an Apple device ...

            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases

                Debug.Log("RestorePurchases started ...");

                // Fetch the Apple store-specific subsystem.

                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.

                apple.RestoreTransactions((result) => {

                    // The first phase of restoration. If no more responses are received on ProcessPurchase then

                    Debug.Log("ZenmeNo RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

                });
            }
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.

                Debug.Log("ZenmeNo RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }

            // Reached after both the Apple and the unsupported-platform branches, so the overlay
            // is hidden there; the early return above leaves it as it is.
            if (IAPLoading != null)
                IAPLoading.SetActive(false);
        }

        // --- IStoreListener

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Reset to 0 on every initialization and raised to 1 only if some available
            // subscription product with a readable receipt reports isSubscribed as True.
            PlayerPrefs.SetInt("LastSubscriptionCheck", 0);

            // Purchasing has succeeded initializing. Collect our Purchasing references.
            Debug.Log("OnInitialized: PASS");

            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;

            // The Apple extension supplies the introductory-price dictionary consulted for each
            // subscription below.
            var apple = extensions.GetExtension<IAppleExtensions>();
            var dict = apple.GetIntroductoryPriceDictionary();

            // Only available products with a receipt are inspected; the rest are logged.
            foreach (Product item in controller.products.all)
            {
                if (item.availableToPurchase)
                {
                    if (item.receipt != null)
                    {
                        // The Product is a subscription, paid user using iOS 14.0+, macOS 11.0+, use the new API introduced in 1.19.0 to check info
                        if (item.definition.type == ProductType.Subscription)
                        {
                            // Subscriptions whose receipt lacks SubscriptionManager data are
                            // logged and skipped rather than read.
                            if (checkIfProductIsAvailableForSubscriptionManager(item.receipt))
                            {
                                // If the dictionary is null or lacks this product's store-specific
                                // id, SubscriptionManager gets null intro JSON.
                                string intro_json = (dict == null || !dict.ContainsKey(item.definition.storeSpecificId)) ? null : dict[item.definition.storeSpecificId];
                                SubscriptionManager p = new SubscriptionManager(item, intro_json);
                                SubscriptionInfo info = p.getSubscriptionInfo();
                                Debug.Log("product id is: " + info.getProductId());
                                Debug.Log("purchase date is: " + info.getPurchaseDate());
                                Debug.Log("subscription next billing date is: " + info.getExpireDate());
                                Debug.Log("is subscribed? " + info.isSubscribed().ToString());
                                Debug.Log("is expired? " + info.isExpired().ToString());
                                Debug.Log("is cancelled? " + info.isCancelled());
                                Debug.Log("product is in free trial peroid? " + info.isFreeTrial());
                                Debug.Log("product is auto renewing? " + info.isAutoRenewing());
                                Debug.Log("subscription remaining valid time until next billing date is: " + info.getRemainingTime());
                                Debug.Log("is this product in introductory price period? " + info.isIntroductoryPricePeriod());
                                Debug.Log("the product introductory localized price is: " + info.getIntroductoryPrice());
                                Debug.Log("the product introductory price period is: " + info.getIntroductoryPricePeriod());
                                Debug.Log("the number of product introductory price period cycles is: " + info.getIntroductoryPricePeriodCycles());
                                if(info.isSubscribed() == Result.True)
                                {
                                    PlayerPrefs.SetInt("LastSubscriptionCheck", 1);
                                }
                                
                            }
                            else
                            {
                                Debug.Log("This product is not available for SubscriptionManager class, only products that are purchase by 1.19+ SDK can use this class.");
                            }
                        }
                        else
                        {
                            Debug.Log("the product is not a subscription product");
                        }
                    }
                    else
                    {
                        Debug.Log("the product should have a valid receipt");
                    }
                }
            }
            isInitializing = false;
        }

        //Private helper functions (used above in OnInitialized)
        private bool checkIfProductIsAvailableForSubscriptionManager(string receipt)
        {
            // Returns true when the receipt names its store and carries a payload
            // SubscriptionManager can read: for Google Play the Payload's json field must hold a
            // developerPayload whose JSON has both is_free_trial and has_introductory_price_trial;
            // Apple, Amazon and Mac receipts pass on store alone; any other store or a null
            // payload fails.
            var receipt_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(receipt);
            if (!receipt_wrapper.ContainsKey("Store") || !receipt_wrapper.ContainsKey("Payload"))
            {
                Debug.Log("The product receipt does not contain enough information");
                return false;
            }
            var store = (string)receipt_wrapper["Store"];
            var payload = (string)receipt_wrapper["Payload"];

            if (payload != null)
            {
                switch (store)
                {
                    case GooglePlay.Name:
                        {
                            var payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(payload);
                            if (!payload_wrapper.ContainsKey("json"))
                            {
                                Debug.Log("The product receipt does not contain enough information, the 'json' field is missing");
                                return false;
                            }
                            // The Google Play check decodes in turn the receipt, its Payload, the
                            // json field inside it and finally developerPayload.
                            var original_json_payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode((string)payload_wrapper["json"]);
                            if (original_json_payload_wrapper == null || !original_json_payload_wrapper.ContainsKey("developerPayload"))
                            {
                                Debug.Log("The product receipt does not contain enough information, the 'developerPayload' field is missing");
                                return false;
                            }
                            var developerPayloadJSON = (string)original_json_payload_wrapper["developerPayload"];
                            var developerPayload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(developerPayloadJSON);
                            if (developerPayload_wrapper == null || !developerPayload_wrapper.ContainsKey("is_free_trial") || !developerPayload_wrapper.ContainsKey("has_introductory_price_trial"))
                            {
                                Debug.Log("The product receipt does not contain enough information, the product is not purchased using 1.19 or later");
                                return false;
                            }
                            return true;
                        }
                    case AppleAppStore.Name:
                    case AmazonApps.Name:
                    case MacAppStore.Name:
                        {
                            return true;
                        }
                    default:
                        return false;
                }
            }
            else
            {
                return false;
            }
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("ZenmeNo OnInitializeFailed InitializationFailureReason:" + error);
            // Clearing the flag lets a later InitializePurchasing call try again.
            isInitializing = false;
        }

        public static int GetIndexWithID(Product product)
        {
            // Returns the product's position in _products, or -1 when its id is not listed; for
            // example the id built from PRODUCT_SPECIALDEAL_1 gives 3.
            return Array.IndexOf(_products, product.definition.id);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            Debug.Log(String.Format("ZenmeNo ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            // Listeners run synchronously, so any rewards they grant happen before Complete is
            // returned, which tells Unity IAP the purchase is finished and need not be delivered
            // again.
            if (successCall != null)
            {
                successCall(args.purchasedProduct);
            }

            if (instance.IAPLoading != null)
                instance.IAPLoading.SetActive(false);

            return PurchaseProcessingResult.Complete;
        }

        public string GetProductNameById(string id)
        {
            // Returns an empty string before initialization instead of reading the controller.
            if (m_StoreController == null)
            {
                return string.Empty;
            }

            Product p = m_StoreController.products.WithID(id);
            return p.metadata.localizedTitle;
        }

        public string GetProductNameByIndex(int index)
        {
            // Same bounds rule as BuyProductID: index must fall within _products.
            return GetProductNameById(_products[index]);
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // Listeners hear of the failure before it is logged and before the overlay is hidden.
            if (failCall != null)
            {
                failCall(product);
            }

            Debug.Log(string.Format("ZenmeNo OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
            if (instance.IAPLoading != null)
                instance.IAPLoading.SetActive(false);
        }
    }

}
