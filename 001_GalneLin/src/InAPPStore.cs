/*
 * Turns billing callbacks into the game's product data and transaction results. The constructor
 * subscribes its own handlers to the four public delegates, so invoking a delegate runs them, and
 * the finalizer unsubscribes them. OnInitialisedProduct copies localized store data onto matching
 * products and marks the shared store initialised. The consume, cancel and fail handlers each
 * build a Store.Transaction and pass it to the shared store's TranactionFinished when a listener
 * is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using GalneLin;
using RG.POPUP;

public class InAPPStore 
{
    /// <summary>
    /// Public delegate fields. Other code can add handlers, and invoking a field also runs the
    /// handler added in the constructor.
    /// </summary>
    public Action<PurchasableItem[], List<UFZStroeProduct>>        InitialisedProduct;     
    public Action<UFZStroeProduct>           ConsumeProduct;
    public Action<UFZStroeProduct>           PurchasedCancelled;
    public Action<UFZStroeProduct>           PurchasedFailed;

    public InAPPStore()
    {
        InitialisedProduct += this.OnInitialisedProduct;
        ConsumeProduct += this.OnConsunePurchaseProduct;
        PurchasedCancelled += this.OnCancelledProduct;
        PurchasedFailed += this.OnFailedProduct;
    }

    ~InAPPStore()
    {
        InitialisedProduct -= this.OnInitialisedProduct;
        ConsumeProduct -= this.OnConsunePurchaseProduct;
        PurchasedCancelled -= this.OnCancelledProduct;
        PurchasedFailed -= this.OnFailedProduct;
    }

    void OnInitialisedProduct(PurchasableItem[] _Pitems, List<UFZStroeProduct> _products)
    {
        if (_Pitems != null && _products != null)
        {
            foreach (PurchasableItem _item in _Pitems)
            {
                // Products are matched by productID to the item Id. Items with no product are
                // skipped, and with duplicate IDs only the first product is updated.
                UFZStroeProduct _product = _products.FirstOrDefault(p => p.productID.Equals(_item.Id));

                if (_product != null)
                {
                    _product.Title = _item.localizedTitle;
                    // Cuts the title at the first '(' found after index 0. For example, "Gems
                    // (Pack)" becomes "Gems " with its trailing space kept. A title starting with
                    // '(' stays whole.
                    int c = _product.Title.IndexOf('(');
                    if (c > 0)
                        _product.Title = _product.Title.Substring(0, c);
                    _product.Description = _item.description;
                    _product.price = (float)_item.priceInLocalCurrency;
                    _product.m_currencyCode = _item.isoCurrencySymbol;
                    _product.priceLable = _item.localizedPriceString;

                    if (_item.PurchaseType == PurchaseType.Consumable)
                    {
                        _product.Consumable = true;
                    }
                    else
                    {
                        _product.Consumable = false;
                    }
                }

            }

            // Set only when both inputs are non-null. Otherwise the flag is not touched.
            GameManager.Instance.GetIAPStore.IsInitialised = true;
        }
       
    }

    void OnConsunePurchaseProduct(UFZStroeProduct _product)
    {
        Debug.Log("Galdera  :  OnConsunePurchaseProduct  " + (_product != null ? _product.productID : string.Empty));
        
        // A transaction is sent even for a null product, marked Failed, so the listener always
        // hears a result.
        Store.Transaction transaction = new Store.Transaction();

        if (_product != null)
        {
            transaction.PurchasedProduct = _product;
            transaction.Quantity = 1;
            transaction.Receipt = _product.Receipt;
            transaction.Result = TransactionResult.Successful;
            // Cleared after being copied, so the product no longer holds this purchase's receipt.
            _product.Receipt = string.Empty;
        }
        else
        {
            transaction.Result = TransactionResult.Failed;
        }

        if (GameManager.Instance.GetIAPStore.TranactionFinished != null)
        {
            GameManager.Instance.GetIAPStore.TranactionFinished(transaction);
        }
    }

    void OnCancelledProduct(UFZStroeProduct _product)
    {
        Debug.Log("Galdera  :  OnCancelledProduct  " + (_product != null ? _product.productID : string.Empty));
     
        Store.Transaction transaction = new Store.Transaction();

        // With a null product, the transaction is sent with its construction values, with no
        // Cancelled result set.
        if (_product != null)
        {
            transaction.PurchasedProduct = _product;
            transaction.Quantity = 1;
            transaction.Receipt = _product.Receipt;
            transaction.Result = TransactionResult.Cancelled;
        }
        


        if (GameManager.Instance.GetIAPStore.TranactionFinished != null)
        {
            GameManager.Instance.GetIAPStore.TranactionFinished(transaction);
        }
    }

    void OnFailedProduct(UFZStroeProduct _product)
    {
        Debug.Log("Galdera  :  OnFailedProduct  " + (_product != null ? _product.productID : string.Empty));
        
        Store.Transaction transaction = new Store.Transaction();

        if (_product != null)
        {
            transaction.PurchasedProduct = _product;
            transaction.Quantity = 1;
            // Unlike the consume handler, this leaves the product's receipt in place.
            transaction.Receipt = _product.Receipt;
            transaction.Result = TransactionResult.Failed;
        }
        
        if (GameManager.Instance.GetIAPStore.TranactionFinished != null)
        {
            GameManager.Instance.GetIAPStore.TranactionFinished(transaction);
        }
    }

}
