using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

namespace CompleteProject
{
    // It uses the Standard Purchasing Module, because it doesn't benefit from the Advanced Purchasing Module.
    public class Purchaser : MonoBehaviour, IStoreListener
    {
		/// <summary>
		/// Whatever is assigned here in the inspector, ProcessPurchase replaces it with a lookup by
		/// name on every consumable purchase.
		/// </summary>
		public GameObject ItemManager;


        /// <summary>
        /// Static, so the connection outlives this component and scene reloads. A later Purchaser
        /// sees it set and skips initialization in Start.
        /// </summary>
        private static IStoreController m_StoreController;          // The Unity Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        // Product identifiers for all products capable of being purchased: 
        // "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
        // counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers 
        // also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

        // General product identifiers for the consumable, non-consumable, and subscription products.
        // Use these handles in the code to reference which product to purchase. Also use these values 
        // when defining the Product Identifiers on the store. We declare their store-
        // specific mapping to Unity Purchasing's AddProduct, below.
        private static string kProductIDConsumable1   = "600gold";
        private static string kProductIDConsumable2   = "1200gold";
        private static string kProductIDConsumable3   = "2500gold";
        private static string kProductIDNonConsumable = "nonconsumable";
        private static string kProductIDSubscription  = "subscription"; 

        // Apple App Store-specific product identifiers.
        private static string kProductNameAppleConsumable1  = "com.unity3d.test.services.purchasing.consumable1";
        private static string kProductNameAppleConsumable2  = "com.unity3d.test.services.purchasing.consumable2";
        private static string kProductNameAppleConsumable3  = "com.unity3d.test.services.purchasing.consumable3";

        private static string kProductNameAppleNonConsumable= "com.unity3d.test.services.purchasing.nonconsumable";
        private static string kProductNameAppleSubscription = "com.unity3d.test.services.purchasing.subscription";

        // Google Play Store-specific product identifiers.
        private static string kProductNameGooglePlayConsumable1  = "600gold";
        /// <summary>
        /// The general ids of the three consumables equal their Google Play ids, so on Google Play
        /// the general and store-specific id are the same string.
        /// </summary>
        private static string kProductNameGooglePlayConsumable2  = "1200gold";
        private static string kProductNameGooglePlayConsumable3  = "2500gold";

        private static string kProductNameGooglePlayNonConsumable= "com.unity3d.test.services.purchasing.nonconsumable";
        private static string kProductNameGooglePlaySubscription = "com.unity3d.test.services.purchasing.subscription";    
        

        void Start()
        {
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
            {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
            }
        }

        /// <summary>
        /// Returns at once only when already connected. Otherwise each call starts a new
        /// asynchronous initialization, even while one is still under way, because the references
        /// are set only in OnInitialized.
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

            builder.AddProduct(kProductIDConsumable1, ProductType.Consumable, new IDs(){{ kProductNameAppleConsumable1, AppleAppStore.Name },{ kProductNameGooglePlayConsumable1, GooglePlay.Name },});
            // Each IDs entry pairs a store-specific id with the store it applies to. The general
            // id passed first is what BuyProductID and ProcessPurchase compare against.
            builder.AddProduct(kProductIDConsumable2, ProductType.Consumable, new IDs(){{ kProductNameAppleConsumable2, AppleAppStore.Name },{ kProductNameGooglePlayConsumable2, GooglePlay.Name },});
            builder.AddProduct(kProductIDConsumable3, ProductType.Consumable, new IDs(){{ kProductNameAppleConsumable3, AppleAppStore.Name },{ kProductNameGooglePlayConsumable3, GooglePlay.Name },});

            // Continue adding the non-consumable product.
            builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable, new IDs(){{ kProductNameAppleNonConsumable, AppleAppStore.Name },{ kProductNameGooglePlayNonConsumable, GooglePlay.Name },});
            // And finish adding the subscription product.
            builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs(){{ kProductNameAppleSubscription, AppleAppStore.Name },{ kProductNameGooglePlaySubscription, GooglePlay.Name },});
                
            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }


        /// <summary>
        /// Both references are set together only in OnInitialized. After a failed initialization
        /// this stays false, so every buy or restore only logs and returns.
        /// </summary>
        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }


        public void BuyConsumable()
        {
            // Buy the first consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(kProductIDConsumable1);
        }

        public void BuyConsumable2()
        {
            // Buy the second consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(kProductIDConsumable2);
        }

        public void BuyConsumable3()
        {
            // Buy the third consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(kProductIDConsumable3);
        }


        public void BuyNonConsumable()
        {
            // Buy the non-consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(kProductIDNonConsumable);
        }


        public void BuySubscription()
        {
            // Buy the subscription product using its the general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(kProductIDSubscription);
        }


        /// <summary>
        /// Nothing is bought in three cases: Purchasing is not initialized, the id is unknown to
        /// this device's store, or the product is not available. Each case only writes a log line,
        /// and callers get no result to tell them apart.
        /// </summary>
        void BuyProductID(string productId)
        {
            // This only guards starting the purchase. Its outcome arrives later in ProcessPurchase
            // or OnPurchaseFailed, outside this handler.
            try
            {
                 
                // If the stores throw an unexpected exception, use try..catch to protect my logic here.
                if (IsInitialized())
                {
                    // Look up the Product reference with the general product identifier and the Purchasing 
                    // system's products collection.
                    Product product = m_StoreController.products.WithID(productId);

                    // If the look up found a product for this device's store and that product is ready to be sold ... 
                    if (product != null && product.availableToPurchase)
                    {
                        Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                        // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                        // asynchronously.
                        m_StoreController.InitiatePurchase(product);
                    }
                    // Otherwise ...
                    else
                    {
                        // ... report the product look-up failure situation  
                        Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    }
                }
                // Otherwise ...
                else
                {
                    // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                    // retrying initiailization.
                    Debug.Log("BuyProductID FAIL. Not initialized.");
                }
            }
            // Complete the unexpected exception handling ...
            catch (Exception e)
            {
                // ... by reporting any unexpected exception for later diagnosis.
                Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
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
                Debug.Log("RestorePurchases FAIL. Not initialized.");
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
                    // no purchases are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            // Otherwise ...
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
        /// The references stay null here. A later call to InitializePurchasing starts the whole
        /// set-up again.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }


        /// <summary>
        /// Ids are compared ordinally, so case must match the general ids exactly. Every branch, an
        /// unrecognized id included, ends in Complete, so the store treats the purchase as finished
        /// and will not deliver it again.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) 
        {
            // A consumable product has been purchased by this user.
            if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable1, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				// GameObject.Find returns only an active object with exactly this name in the
				// loaded scenes. The gold is granted only through that object receiving the
				// message by SendMessage.
				ItemManager = GameObject.Find ("ItemManager");
				ItemManager.SendMessage("buyGold700");
 
			}
            // A consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable2, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
					// Same lookup as for the first consumable. Only the message name differs
					// between the three consumables.
					ItemManager = GameObject.Find ("ItemManager");
					ItemManager.SendMessage("buyGold1200");
            }

            // A consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable3, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
					ItemManager = GameObject.Find ("ItemManager");
					ItemManager.SendMessage("buyGold2500");
            }

            // Or ... a non-consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
            {
                // Non-consumable and subscription purchases grant nothing here; only the log
                // records them.
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            // Or ... a subscription product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            // Or ... an unknown product has been purchased by this user.
            else 
            {
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            }
                
            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
            // saving purchased products to the cloud, and when that save is delayed. 
            return PurchaseProcessingResult.Complete;
        }


        /// <summary>
        /// This prints the store-specific id, while ProcessPurchase logs the general id. For the
        /// same product on Apple the two strings differ.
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
