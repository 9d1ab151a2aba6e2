/*
 * Wraps Unity IAP for one non-consumable full-game product through a single instance created by
 * the static constructor. mCurrentState allows one store operation at a time. Initialize,
 * RestorePurchases and PurchaseProduct begin work only from Idle. Successful initialization, the
 * restore callback and purchase outcomes that arrive while Purchasing return it to Idle. A restore
 * or purchase requested before the store is ready starts initialization instead, so the caller has
 * to ask again once UnibillerReady fires. Results reach listeners through ItemPurchaseFinished,
 * and a full-game purchase is recorded through SaveManager.
 */
using UnityEngine;
using peldador.Cydevex;

using System.Collections.Generic;

using System;
using peldador.Utils;
using UnityEngine.Purchasing;
using peldador.Cydevex.Effects;

public class PurchaseManager : IStoreListener
{
    /// <summary>
    /// item is null when the product was missing or not available for purchase.
    /// </summary>
    public delegate void ItemPurchasedDelegate(Product item, bool success);
    public event ItemPurchasedDelegate ItemPurchaseFinished;
    /// <summary>
    /// Raised from OnInitialized once the controller and extensions are stored.
    /// </summary>
    public event EventHandler<EventArgs> UnibillerReady;

    /// <summary>
    /// Registered in Initialize and matched in ProcessPurchase to unlock the game.
    /// </summary>
    public const string FULL_GAME_PURCHASE_ID = "com.galledex.cydevexfree.fullversion";

    public static PurchaseManager Instance { get; private set; }

    /// <summary>
    /// Idle is the only state from which new store operations start.
    /// </summary>
    private enum ePurchaseStates
    {
        Idle,
        Initializing,
        Restoring,
        Purchasing
    }

    private IStoreController mController;
    private IExtensionProvider mExtensions;
    ePurchaseStates mCurrentState;

    /// <summary>
    /// True only after OnInitialized has supplied both objects.
    /// </summary>
    private bool mInitialized { get { return mController != null && mExtensions != null; } }

    static Dictionary<string, int> ahp;

    /// <summary>
    /// Creates the shared instance before any member of the type is first used.
    /// </summary>
    static PurchaseManager()
    {
        Instance = new PurchaseManager();
    }
    
    /// <summary>
    /// The guard makes repeated calls do nothing while initialization is running or after it has
    /// succeeded. UnityPurchasing answers later through OnInitialized or OnInitializeFailed.
    /// </summary>
    public void Initialize()
    {
        if (mCurrentState == ePurchaseStates.Idle && !mInitialized)
        {
            mCurrentState = ePurchaseStates.Initializing;
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProduct(FULL_GAME_PURCHASE_ID, ProductType.NonConsumable);
            UnityPurchasing.Initialize(this, builder);
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("IAP Store Initialization Failed. Error: " + error);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("IAP STORE INITIALIZED");
        // Storing both objects makes mInitialized true before listeners run.
        this.mController = controller;
        this.mExtensions = extensions;
        if (UnibillerReady != null)
        {
            UnibillerReady(this, EventArgs.Empty);
        }
        // Idle is set only after the UnibillerReady handlers return, so a purchase started inside
        // a handler still sees Initializing and is ignored.
        mCurrentState = ePurchaseStates.Idle;
    }

    /// <summary>
    /// Restoring runs only on iPhone and macOS players. Elsewhere it logs and stays Idle. When not
    /// initialized, it starts initialization instead of restoring.
    /// </summary>
    public void RestorePurchases()
    {
        if (mCurrentState == ePurchaseStates.Idle && mInitialized)
        {
            if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer
                || UnityEngine.Application.platform == RuntimePlatform.OSXPlayer)
            {
                mCurrentState = ePurchaseStates.Restoring;
                IAppleExtensions apple = mExtensions.GetExtension<IAppleExtensions>();
                // The restore result arrives asynchronously; the state stays Restoring until then.
                apple.RestoreTransactions((bool result) =>
                {
                    OnTransactionsRestored(result);
                });
            }
            else
            {
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + UnityEngine.Application.platform);
            }
        }
        else if(!mInitialized)
        {
            Initialize();
        }
    }

    /// <summary>
    /// Returns to Idle whether or not the restore succeeded; the flag is not inspected.
    /// </summary>
    private void OnTransactionsRestored(bool success)
    {
        Action coinAnimActions = () => {
            mCurrentState = ePurchaseStates.Idle;
        };
        coinAnimActions();
        Debug.Log("SOOMLA GAIA: TRANSACTIONS RESTORED");
    }

    /// <summary>
    /// A missing or unavailable product is reported at once as a failure with a null item, which
    /// returns the state to Idle. Otherwise the state stays Purchasing until OnPurchaseFailed or
    /// ProcessPurchase.
    /// </summary>
    public void PurchaseProduct(string productId)
    {
        Debug.Log("SOOMLA GAIA: purchase product, current state: " + mCurrentState.ToString());
        if (mCurrentState == ePurchaseStates.Idle && mInitialized)
        {
            mCurrentState = ePurchaseStates.Purchasing;
            AbreModalCompra();
            Product product = mController.products.WithID(productId);
            if(product != null && product.availableToPurchase)
            {
                mController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                FechaModalCompra("PRODUCT_TEMPORARILY_UNAVAILABLE", false, null);
            }
            
        }
        else if(!mInitialized)
        {
            Initialize();
        }
    }

    /// <summary>
    /// Returns true with the localized price only when the store is ready and the product exists
    /// and can be bought. Every other path, including an exception during lookup, yields false and
    /// an empty string.
    /// </summary>
    public bool TryGetProductPrice(string productId, out string price)
    {
        if (mInitialized)
        {
            try
            {
                var product = mController.products.WithID(productId);
                if(product != null && product.availableToPurchase)
                {
                    price = product.metadata.localizedPriceString;
                }
                else
                {
                    price = String.Empty;
                    return false;
                }                
            }
            catch
            {
                price = String.Empty;
                return false;
            }
            return true;
        }
        price = String.Empty;
        return false;
    }

    void AbreModalCompra()
    {
    }

    /// <summary>
    /// Listeners run before the state returns to Idle, so a purchase started from a handler is
    /// ignored.
    /// </summary>
    void FechaModalCompra(string text, bool success, Product item)
    {
        if (ItemPurchaseFinished != null)
        {
            ItemPurchaseFinished(item, success);
        }
        Action coinAnimActions = () => {
            mCurrentState = ePurchaseStates.Idle;
        };
        coinAnimActions();
    }

    /// <summary>
    /// Only a failure that arrives during an active purchase is reported to listeners; any other
    /// failure is only logged.
    /// </summary>
    public void OnPurchaseFailed(Product item, PurchaseFailureReason reason)
    {
        if(mCurrentState == ePurchaseStates.Purchasing)
        {
            FechaModalCompra("PURCHASE FAILED", false, item);
        }
        Debug.Log("SOOMLA GAIA: PURCHASE FAILED. REASON: " + reason);
    }

    /// <summary>
    /// The unlock happens for any delivered full-game product, even outside PurchaseProduct, but
    /// listeners hear of it only while Purchasing. Returning Complete tells IAP the transaction is
    /// finished.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        switch(e.purchasedProduct.definition.id)
        {
            case FULL_GAME_PURCHASE_ID:
                SaveManager.SetHasInappedFullGame();
                Debug.Log("SOOMLA GAIA: --unlockou full game--");
                break;
        }
        if (mCurrentState == ePurchaseStates.Purchasing)
        {
            FechaModalCompra("PURCHASE SUCCESSFUL", true, e.purchasedProduct);
        }
        Debug.Log("SOOMLA GAIA: PURCHASE SUCCESSFUL, item id: " + e.purchasedProduct.definition.id);
        return PurchaseProcessingResult.Complete;
    }
}
