/*
 * Sets up Unity IAP on Start with every id in consumableProducts as a consumable and buys products
 * by their list index. BuyConsumable stores the success and error callbacks in fields and starts
 * the purchase, and the IStoreListener callbacks fire the stored handler once and clear it. Only
 * one purchase's callbacks are held, so calling BuyConsumable again before the first finishes
 * replaces them.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;
using System.Collections.Generic;

public class StoreController : MonoPersistent<StoreController>, IStoreListener
{
    /// <summary>
    /// Order matters: GetConsumable and BuyConsumable address products by position in this list.
    /// </summary>
    public List<string> consumableProducts = new List<string>();

    private IStoreController storeController;
    private Action<Product> onBuySuccess;
    private Action<string> onBuyError;

    private void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
        if (!IsInitialized())
        {
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            foreach (var item in consumableProducts)
            {
                builder.AddProduct(item, ProductType.Consumable);
            }

            UnityPurchasing.Initialize(this, builder);
        }
    }

    public bool IsInitialized()
    {
        return storeController != null;
    }

    /// <summary>
    /// Returns null before initialization completes or for an index at or past the list count.
    /// </summary>
    public Product GetConsumable(int index)
    {
        if (IsInitialized() && index < consumableProducts.Count)
        {
            return storeController.products.WithID(consumableProducts[index]);
        }

        return null;
    }

    public void BuyConsumable(int index, Action<Product> onSuccess, Action<string> onError)
    {
        if (IsInitialized())
        {
            Product product = GetConsumable(index);

            if (product != null && product.availableToPurchase)
            {
                onBuySuccess = onSuccess;
                onBuyError = onError;

                storeController.InitiatePurchase(product);
            }
            else
            {
                onError("Product is not available!");
            }
        }
        else
        {
            onError("Cannot Initialize purchase system!");
        }
    }

    #region Implement IStoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {

    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (onBuySuccess != null)
        {
            onBuySuccess(args.purchasedProduct);
            onBuySuccess = null;
        }

        // Complete is returned even with no pending success callback, so the store treats the
        // purchase as finished either way.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A user cancellation reports nothing and leaves the stored error handler in place.
        if (onBuyError != null && failureReason != PurchaseFailureReason.UserCancelled)
        {
            onBuyError("Cannot buy this product!");
            onBuyError = null;
        }
    }

    #endregion

}
