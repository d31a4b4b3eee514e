using System;
using System.Collections;
using System.Collections.Generic;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace CompleteProject
{
    /// <summary>
    /// Bridges Unity IAP to the game: registers the products, applies each purchase to game state
    /// and reports it to AppsFlyer. The scene references below must all be assigned, since the
    /// purchase branches call into them without null checks.
    /// </summary>
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        public Homebase homebase;
        public UIManager uiManager;
        public Managers managers;
        public SaveLoad saveLoad;
        public Sounds sounds;
        public Boosts boosts;
        public UnityAnalytic unityAnalytic;
        public Ads ads;

        // Product identifiers for all products capable
        // of being purchased.

        public static string
        kProductIDConsumable1 = "gempurchase1",
        kProductIDConsumable2 = "gempurchase2",
        kProductIDConsumable3 = "gempurchase3",
        kProductIDConsumable4 = "gempurchase4",
        kProductIDNonConsumable1 = "starter_bundle",
        kProductIDNonConsumable2 = "epic_bundle",
        kProductIDNonConsumable3 = "disable_ads",
        kProductIDNonConsumable4 = "manager_pack",
        kProductIDNonConsumable5 = "exodus_bundle";


        /// <summary>
        /// Static so the connection outlives this component; a later Purchaser instance sees it set
        /// and skips initializing again.
        /// </summary>
        private static IStoreController m_StoreController;          // The Unity Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        private static Action<bool> alu;

        /// <summary>
        /// Checks only the controller; InitializePurchasing repeats the stricter check on both
        /// references.
        /// </summary>
        private void Start()
        {
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
            {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
            }
        }

        /// <summary>
        /// Started by name, so it can be stopped by name with StopCoroutine.
        /// </summary>
        public void TapJoyOfferWallOpen()
        {
            StartCoroutine("TapJoyFunctionDelay");
        }

        /// <summary>
        /// Polls the Tapjoy "Offer Wall" placement every 0.1 s and shows it once content is ready.
        /// If it is still not ready after roughly 5 seconds (about 50 polls), the no-internet panel
        /// is shown instead and polling ends.
        /// </summary>
        public IEnumerator TapJoyFunctionDelay()
        {
            var p = TJPlacement.CreatePlacement("Offer Wall");
            // Content may already be cached from an earlier request, in which case the first poll
            // shows it without a new request.
            if (!p.IsContentReady())
            {
                p.RequestContent();
            }

            float timer = 0;

            while (true)
            {
                yield return new WaitForSeconds(0.1f);
                timer += 0.1f;

                if (p.IsContentReady())
                {
                    p.ShowContent();
                    break;
                }

                // Checked after the ready test, so content that arrives on the final poll is still
                // shown.
                if (timer > 5)
                {
                    boosts.tapjoyNoInternetPanel.SetActive(true);
                    break;
                }
            }
        }

        /// <summary>
        /// Does nothing once both store references are set; otherwise the result arrives later in
        /// OnInitialized or OnInitializeFailed.
        /// </summary>
        public void InitializePurchasing()
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are done here.
                return;
            }

            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Add a product to sell / restore by way of its identifier, associating the general identifier
            // with its store-specific identifiers.
            builder.AddProduct(kProductIDConsumable1, ProductType.Consumable);
            // The identifiers must match the ones set up in each store. Consumables can be bought
            // repeatedly; non-consumables are owned once and can be restored.
            builder.AddProduct(kProductIDConsumable2, ProductType.Consumable);
            builder.AddProduct(kProductIDConsumable3, ProductType.Consumable);
            builder.AddProduct(kProductIDConsumable4, ProductType.Consumable);
            builder.AddProduct(kProductIDNonConsumable1, ProductType.NonConsumable);
            builder.AddProduct(kProductIDNonConsumable2, ProductType.NonConsumable);
            builder.AddProduct(kProductIDNonConsumable3, ProductType.NonConsumable);
            builder.AddProduct(kProductIDNonConsumable4, ProductType.NonConsumable);
            builder.AddProduct(kProductIDNonConsumable5, ProductType.NonConsumable);

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        /// <summary>
        /// /////////////////                      Consumables               /////////////////
        /// </summary>

        public void BuyConsumable1()
        {
            // These entry points grant content directly through BuyProductID without contacting
            // the store controller.
            BuyProductID(kProductIDConsumable1);
        }

        public void BuyConsumable2()
        {
            BuyProductID(kProductIDConsumable2);
        }

        public void BuyConsumable3()
        {
            BuyProductID(kProductIDConsumable3);
        }

        public void BuyConsumable4()
        {
            BuyProductID(kProductIDConsumable4);
        }

        /// <summary>
        /// /////////////////                       Non-Consumables              /////////////////
        /// </summary>

        public void BuyNonConsumable1()
        {
            BuyProductID(kProductIDNonConsumable1);
        }

        public void BuyNonConsumable2()
        {
            BuyProductID(kProductIDNonConsumable2);
        }

        public void BuyNonConsumable3()
        {
            BuyProductID(kProductIDNonConsumable3);
        }

        public void BuyNonConsumable4()
        {
            BuyProductID(kProductIDNonConsumable4);
        }

        public void BuyNonConsumable5()
        {
            BuyProductID(kProductIDNonConsumable5);
        }

        /// <summary>
        /// //////                        Consumables                     /////////
        /// </summary>
        /// <param name="productId"></param>
        void BuyProductID(string productId)
        {
            // The dark matter amounts and the shared gemPurchaseCount1 counter match the
            // consumable branches of ProcessPurchase, so a change here belongs there too.
            if (String.Equals(productId, kProductIDConsumable1, StringComparison.Ordinal))
            {
                homebase.darkMatter += 100;
                uiManager.DarkMatterUpdate();
                homebase.gemPurchaseCount1 += 1;
                // Save runs last, so the saved state already holds the new balance and count.
                sounds.Sound1();
                saveLoad.Save();
            }
            else if (String.Equals(productId, kProductIDConsumable2, StringComparison.Ordinal))
            {
                homebase.darkMatter += 250;
                uiManager.DarkMatterUpdate();
                homebase.gemPurchaseCount1 += 1;
                sounds.Sound1();
                saveLoad.Save();
            }
            else if (String.Equals(productId, kProductIDConsumable3, StringComparison.Ordinal))
            {
                homebase.darkMatter += 560;
                uiManager.DarkMatterUpdate();
                homebase.gemPurchaseCount1 += 1;
                sounds.Sound1();
                saveLoad.Save();
            }
            else if (String.Equals(productId, kProductIDConsumable4, StringComparison.Ordinal))
            {
                homebase.darkMatter += 1020;
                uiManager.DarkMatterUpdate();
                homebase.gemPurchaseCount1 += 1;
                sounds.Sound1();
                saveLoad.Save();
            }

            // //////                        Non-Consumables                    /////////

            else if (String.Equals(productId, kProductIDNonConsumable1, StringComparison.Ordinal))
            {
                // manager_pack and exodus_bundle have no branch here, so those identifiers pass
                // through with no effect.
                unityAnalytic.StarterPackBoughtFromAdvertisement();
                homebase.StarterPackUnlock();
            }
            else if (String.Equals(productId, kProductIDNonConsumable2, StringComparison.Ordinal))
            {
                unityAnalytic.EpicPackBoughtFromAdvertisement();
                homebase.EpicBundleUnlock();
            }
            else if (String.Equals(productId, kProductIDNonConsumable3, StringComparison.Ordinal))
            {
                homebase.DisableAds();
                unityAnalytic.DisableAdsBoughtFromAdvertisement();
                // The ad panel is reopened only if it was open when the purchase happened; the
                // store panel is closed first.
                if (ads.adPanelOpenBool)
                {
                    uiManager.StorePanelClose();
                    ads.AdPanelOpen();
                }
            }
        }


        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
        // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting for initialization or retrying initialization.
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                // Restoring needs the extension provider, which exists only after OnInitialized.
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases
                Debug.Log("RestorePurchases started ...");

                // Fetch the Apple store-specific subsystem.
                homebase.restorePurchaseBool = true;

                // Restored purchases come back through ProcessPurchase, one call per product; the
                // callback below only logs the outcome.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) => {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
                homebase.restorePurchaseBool = false;
            }
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }


        //  
        // --- IStoreListener
        //

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            Debug.Log("OnInitialized: PASS");

            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;
        }


        /// <summary>
        /// The references stay null, so IsInitialized stays false and restores are refused.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }


        /// <summary>
        /// Called once per delivered or restored purchase. Returning Complete tells the store the
        /// transaction is finished, so it is not delivered again.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            var validPurchase = true;

            Debug.Log("Check");
            CrossPlatformValidator crossPlatformValidatorTrampoline =
                    new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
            try
            {
                // On Google Play, result has a single product ID.
                // On Apple stores, receipts contain multiple products.
                var result = crossPlatformValidatorTrampoline.Validate(args.purchasedProduct.receipt);
                // For informational purposes, we list the receipt(s)
                Debug.Log("Receipt is valid. Contents:");
                // Apple receipts can list several products, so every entry is logged and not only
                // the one being processed.
                foreach (IPurchaseReceipt productReceipt in result)
                {
                    Debug.Log("Check1");
                    Debug.Log(productReceipt.productID);
                    Debug.Log(productReceipt.purchaseDate);
                    Debug.Log(productReceipt.transactionID);
                }
            }
            catch (IAPSecurityException)
            {
                Debug.Log("Invalid receipt, not unlocking content");
                validPurchase = false;
            }

            // An invalid receipt is finished without granting anything, except in the Windows
            // editor, where test receipts fail validation but content is still granted.
            if (!validPurchase && Application.platform != RuntimePlatform.WindowsEditor)
            {
                return PurchaseProcessingResult.Complete;
            }

            if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable1, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product1: '{0}'", args.purchasedProduct.definition.id));
                homebase.darkMatter += 100;
                uiManager.DarkMatterUpdate();
                homebase.gemPurchaseCount1++;
                sounds.Sound1();
                saveLoad.Save();
                // Revenue is sent as fixed USD strings, whatever price the store actually charged.
                AppsFlyer.trackRichEvent("af_purchase", new Dictionary<string, string>()
                {
                    {"af_content_id", "Gem Purchase 1"},
                    {"af_content_type","IAP"},
                    {"af_revenue","4.99"},
                    {"af_currency","USD"}
                });
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable2, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product2: '{0}'", args.purchasedProduct.definition.id));
                homebase.darkMatter += 250;
                uiManager.DarkMatterUpdate();
                homebase.gemPurchaseCount1++;
                sounds.Sound1();
                saveLoad.Save();
                AppsFlyer.trackRichEvent("af_purchase", new Dictionary<string, string>()
                {
                    {"af_content_id", "Gem Purchase 2"},
                    {"af_content_type","IAP"},
                    {"af_revenue","9.99"},
                    {"af_currency","USD"}
                });
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable3, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product3: '{0}'", args.purchasedProduct.definition.id));
                homebase.darkMatter += 560;
                uiManager.DarkMatterUpdate();
                homebase.gemPurchaseCount1++;
                sounds.Sound1();
                saveLoad.Save();
                AppsFlyer.trackRichEvent("af_purchase", new Dictionary<string, string>()
                {
                    {"af_content_id", "Gem Purchase 3"},
                    {"af_content_type","IAP"},
                    {"af_revenue","19.99"},
                    {"af_currency","USD"}
                });
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable4, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product4: '{0}'", args.purchasedProduct.definition.id));
                homebase.darkMatter += 1020;
                uiManager.DarkMatterUpdate();
                homebase.gemPurchaseCount1++;
                sounds.Sound1();
                saveLoad.Save();
                AppsFlyer.trackRichEvent("af_purchase", new Dictionary<string, string>()
                {
                    {"af_content_id", "Gem Purchase 4"},
                    {"af_content_type","IAP"},
                    {"af_revenue","29.99"},
                    {"af_currency","USD"}
                });
            }

            // //////                        Non-Consumables                    /////////

            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable1, StringComparison.Ordinal))
            {
                // Non-consumables arrive here both on purchase and on restore, so the unlock calls
                // run again on every restore.
                Debug.Log(string.Format("ProcessPurchase: PASS. Product5: '{0}'", args.purchasedProduct.definition.id));
                unityAnalytic.StarterPackBoughtFromAdvertisement();
                homebase.StarterPackUnlock();
                AppsFlyer.trackRichEvent("af_purchase", new Dictionary<string, string>()
                {
                    {"af_content_id", "Starter Pack"},
                    {"af_content_type","IAP"},
                    {"af_revenue","9.99"},
                    {"af_currency","USD"}
                });
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable2, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product6: '{0}'", args.purchasedProduct.definition.id));
                unityAnalytic.EpicPackBoughtFromAdvertisement();
                homebase.EpicBundleUnlock();
                AppsFlyer.trackRichEvent("af_purchase", new Dictionary<string, string>()
                {
                    {"af_content_id", "Epic Pack"},
                    {"af_content_type","IAP"},
                    {"af_revenue","29.99"},
                    {"af_currency","USD"}
                });
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable3, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product7: '{0}'", args.purchasedProduct.definition.id));
                homebase.DisableAds();
                unityAnalytic.DisableAdsBoughtFromAdvertisement();
                if (ads.adPanelOpenBool)
                {
                    uiManager.StorePanelClose();
                    ads.AdPanelOpen();
                }
                AppsFlyer.trackRichEvent("af_purchase", new Dictionary<string, string>()
                {
                    {"af_content_id", "Disable Ads"},
                    {"af_content_type","IAP"},
                    {"af_revenue","9.99"},
                    {"af_currency","USD"}
                });
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable4, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product8: '{0}'", args.purchasedProduct.definition.id));
                // If managerPack1stChoiceBool is false, the pack is only marked as free from
                // restore and ManagerPackPurchase is not called here. The analytics event is sent
                // only when the pack was opened from the recruit panel.
                if (!managers.managerPack1stChoiceBool)
                {
                    managers.managerPackFreeFromRestoreBool = true;
                }
                else
                {
                    if (managers.managerPackOpenFromRecruitPanelBool)
                    {
                        unityAnalytic.ManagerPackBoughtFromRecruitPanel();
                    }
                    managers.ManagerPackPurchase();
                }
                AppsFlyer.trackRichEvent("af_purchase", new Dictionary<string, string>()
                {
                    {"af_content_id", "Manager Pack"},
                    {"af_content_type","IAP"},
                    {"af_revenue","19.99"},
                    {"af_currency","USD"}
                });
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable5, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product9: '{0}'", args.purchasedProduct.definition.id));
                unityAnalytic.ExodusPackBoughtFromAdvertisement();
                homebase.ExodusBundleUnlock();
                AppsFlyer.trackRichEvent("af_purchase", new Dictionary<string, string>()
                {
                    {"af_content_id", "Exodus Pack"},
                    {"af_content_type","IAP"},
                    {"af_revenue","29.99"},
                    {"af_currency","USD"}
                });
            }

            else
            {
                // Unknown products still fall through to Complete, so they are consumed without
                // any grant.
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            }

            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
            // saving purchased products to the cloud, and when that save is delayed. 
            return PurchaseProcessingResult.Complete;
        }


        /// <summary>
        /// Only logs the failure; no game state is changed, so nothing has to be undone.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.

            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                product.definition.storeSpecificId, failureReason));
        }
    }
}
