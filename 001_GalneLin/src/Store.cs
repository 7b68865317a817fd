/*
 * Runs the in-app purchase flow on top of the Unibill billing events and a per-frame state
 * machine. A purchase request sets a state, and OnUpdate advances it each frame: it shows a
 * processing popup, checks the connection, restores transactions, waits for billing readiness and
 * then starts the purchase. Billing callbacks and the TranactionFinished delegate feed results
 * back. OnFinishedTransaction verifies the receipt, credits currency and sets a result state, and
 * OnUpdate turns that state into a message popup on the next frame. InitialisedDataList or
 * UpdatePricingToolData must load m_StoreProductList before any lookup by product ID, and
 * InitialisedStore needs both that list and a ready biller.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Unibill;
using RG.POPUP;
using GameEnums;
using Unibill.Impl;
using ZalreLia;
using ZalreLia.PricingTool;
using I2.Loc;
using GUtility;

public class Store
{
    /// <summary>
    /// Invoked with the outcome of a finished purchase. The constructor routes it to
    /// OnFinishedTransaction, so any caller invoking it triggers verification, crediting and the
    /// result popup.
    /// </summary>
    public System.Action<Transaction> TranactionFinished;

    public PopUpManager m_popUpManager;
    private PurchasableItem[] m_UnibillPurchasedItem;
    private IAPStateController m_iapControll;
    private List<UFZStroeProduct> m_goldList;
    private List<UFZStroeProduct> m_silverList;
    private List<UFZStroeProduct> m_freeList;
    private List<UFZStroeProduct> m_offerList;
    private List<UFZStroeProduct> m_StoreProductList;
    private bool m_IsInitialisedDataList;
    private bool m_IsInitialised;
    private bool m_IsBillingReady;
    private bool m_IsBusy;
    private bool m_IsConnection;
    /// <summary>
    /// Seconds, compared against sums of Time.deltaTime, before a pending purchase or a processing
    /// popup counts as timed out.
    /// </summary>
    private float Max_ProcessTime = 10;

    private UFZStroeProduct m_currentSelectedProduct;
    /// <summary>
    /// m_currentProduct is the product queued for purchase by the state machine, while
    /// m_currentSelectedProduct is the product matched to a finished transaction and read by the
    /// result popups in OnUpdate.
    /// </summary>
    private UFZStroeProduct m_currentProduct;
    private StoreScreen m_storeScreen;
    private InAPPStore m_inAppStore;
    private PopUp m_popUp;
    /// <summary>
    /// Countdown, set to one second on entering PURCHASED, that delays initiatePurchase after
    /// billing is confirmed.
    /// </summary>
    private float m_timer;
    private float m_processingTimer;
    /// <summary>
    /// True from initiatePurchase until a transaction finishes or a timed-out restore is issued,
    /// and gates the focus handling and the restore timeout.
    /// </summary>
    private bool m_isProductPurchase;
    /// <summary>
    /// Set when the processing popup is raised and cleared when the app regains focus mid-purchase,
    /// and only while it is false does OnUpdate run the processing-popup timeout.
    /// </summary>
    private bool m_isProcessingStart;
    private StoreStae m_storeState;

    private enum StoreStae
    {
        NONE,
        PROCESSING,
        CHECK_CONNECTION,
        ISBILLING,
        VERIFICATION_FAILED,
        PURCHASED,
        SUSSESSED,
        CANCELLED,
        FAILED,
        REFUND,
        RESTORED
    }

    /// <summary>
    /// Subscribes to the static Unibiller events on construction, so a Store begins receiving
    /// billing callbacks as soon as it exists.
    /// </summary>
    public Store()
    {
        m_goldList = new List<UFZStroeProduct>();
        m_silverList = new List<UFZStroeProduct>();
        m_freeList = new List<UFZStroeProduct>();
        m_offerList = new List<UFZStroeProduct>();
        m_IsInitialised = false;
        m_IsInitialisedDataList = false;
        m_IsBillingReady = false;

        m_inAppStore = new InAPPStore();
        TranactionFinished += this.OnFinishedTransaction;

        Unibiller.onBillerReady             += OnBillingReady;
        Unibiller.onPurchaseCompleteEvent   += OnPurchasedCompletEvent;
        Unibiller.onPurchaseComplete        += OnPurcahsedComplete;
        Unibiller.onPurchaseCancelled       += OnPurchasedCancelled;
        Unibiller.onPurchaseFailed          += OnPurchasedFailed;
        Unibiller.onTransactionsRestored    += OnTransactionRestored;
        Unibiller.onPurchaseRefunded        += OnPurchaseRefund;
    }

    public bool IsInitialisedDataList
    {
        get { return m_IsInitialisedDataList; }
        set { m_IsInitialisedDataList = value; }
    }

    public bool IsInitialised
    {
        get { return m_IsInitialised; }
        set { m_IsInitialised = value; }
    }

    public List<UFZStroeProduct> GetGoldList
    {
        get { return m_goldList; }
    }

    public List<UFZStroeProduct> GetSilverList
    {
        get { return m_silverList; }
    }

    public List<UFZStroeProduct> GetFreeList
    {
        get { return m_freeList; }
    }

    public List<UFZStroeProduct> GetofferList
    {
        get { return m_offerList; }
    }

    public StoreScreen SetStoreScreen
    {
        set { m_storeScreen = value; }
    }

    public IAPStateController IapControl
    {
        set { m_iapControll = value; }
    }

    ~Store()
    {
        TranactionFinished -= this.OnFinishedTransaction;

        Unibiller.onBillerReady             -= OnBillingReady;
        Unibiller.onPurchaseCompleteEvent   -= OnPurchasedCompletEvent;
        Unibiller.onPurchaseComplete        -= OnPurcahsedComplete;
        Unibiller.onPurchaseCancelled       -= OnPurchasedCancelled;
        Unibiller.onPurchaseFailed          -= OnPurchasedFailed;
        Unibiller.onTransactionsRestored    -= OnTransactionRestored;
        Unibiller.onPurchaseRefunded        -= OnPurchaseRefund;

    }

    private void resetProduct()
    {
        if (m_StoreProductList != null)
        {
            foreach (UFZStroeProduct p in m_StoreProductList)
            {
                if (p.m_freeIapTYpe == FreeIAPType.EMPTY && p.m_Category == Category.IAP)
                {
                    p.price = Random.Range(1000, 100000);
                }
            }
        }

    }

    private void showOfferList()
    {
        foreach (UFZStroeProduct p in m_offerList)
        {
            Debug.Log("Offer LIst Name " + p.Title);
        }


    }

    private void OnFinishedTransaction(Transaction _Transaction)
    {
        m_isProductPurchase = false;
        if (m_popUp != null)
        {
            m_popUp.Close();
            m_popUp = null;
        }

        Debug.Log("Galdera  : Transation Finish ");

        // The finished transaction is matched back to the store list by product ID. The CANCELLED
        // and FAILED popups in OnUpdate read this product's title on the next frame, so it must
        // stay set until then.
        m_currentSelectedProduct = m_StoreProductList.FirstOrDefault(p => p.productID.Equals(_Transaction.PurchasedProduct.productID));

        Debug.Log(m_currentSelectedProduct.productID + "   :   " + "Galdera  : Transation Finish   =>  " + _Transaction.Result + "   Product  " + _Transaction.PurchasedProduct.productID);
        bool isConsume = true;
        switch (_Transaction.Result)
        {
            case TransactionResult.Successful:
                if (m_currentSelectedProduct != null)
                {
                    m_currentSelectedProduct.Receipt = string.Empty;

                    Debug.Log("Galdera  :  TransactionResult.Successful  :   " + _Transaction.PurchasedProduct.productID);
                    Debug.Log("Galdera  : Add Currency " + m_currentSelectedProduct.m_eCurrencyType + "    VALUE   :  " + m_currentSelectedProduct.m_qtyGiven + "  ID    " + m_currentSelectedProduct.productID);

                    IAPVerification.PurchaseDetails details = new IAPVerification.PurchaseDetails();
                    // GetPurchaseDetails returns the literal "NULL" when the receipt has no
                    // purchase token, and that is treated as failed verification without calling
                    // the verifier.
                    string signature = GetPurchaseDetails(_Transaction.Receipt, ref details);
                    if (signature.Equals("NULL"))
                    {
                        isConsume = false;
                    }
                    else
                    {
                        isConsume = Utility.ProductVerification(_Transaction.PurchasedProduct.productID, signature, details, 10);
                    }

                    if (!isConsume)
                    {
                        m_storeState = StoreStae.VERIFICATION_FAILED;
                    }
                    else
                    {
                        // The state is set before createPopUp because createPopUp picks its layout
                        // from m_storeState, and SUSSESSED selects the one-button message. Any
                        // currency type other than gold is labelled Silver.
                        m_storeState = StoreStae.SUSSESSED;
                        if (m_currentSelectedProduct.m_eCurrencyType == GalneLin.eCurrencyType.CURRENCY_GOLD_COINS)
                            createPopUp(ScriptLocalization.Get("KEY_TRAN_SUCCESS") + " " + m_currentSelectedProduct.m_qtyGiven + " Gold", m_currentSelectedProduct.Title);
                        else
                            createPopUp(ScriptLocalization.Get("KEY_TRAN_SUCCESS") + " " + m_currentSelectedProduct.m_qtyGiven + " Silver", m_currentSelectedProduct.Title);
					
                        // Currency is credited and saved only after verification passes. Then the
                        // top bar and the effect for that currency type are refreshed.
                        GalneLin.GameManager.Instance.PlayerProfile.Currency.AddCurrency(m_currentSelectedProduct.m_eCurrencyType, m_currentSelectedProduct.m_qtyGiven);
                        GalneLin.GameManager.Instance.PlayerProfile.SavePlayerCurrency();
                        m_iapControll.updateTopBar();
                        m_iapControll.PlayVFX(m_currentSelectedProduct.m_eCurrencyType);
                    }

                }

                // Analytics and the AppsFlyer event are sent on the Successful path whether or not
                // verification passed, with the product's local price as the event value.
                AnalyticsEventHandler.InAppStore(
                    _Transaction.PurchasedProduct.productID,
                    _Transaction.PurchasedProduct.Description,
                    _Transaction.PurchasedProduct.Receipt,
                    "Success",
                    m_currentSelectedProduct.m_eCurrencyType,
                    new GalneLin.CurrencyHolder(m_currentSelectedProduct.m_qtyGiven, m_currentSelectedProduct.m_qtyGiven)
                );
                AppsFlyer.setCurrencyCode(_Transaction.PurchasedProduct.m_currencyCode);
                AppsFlyer.trackEvent(_Transaction.PurchasedProduct.productID, m_currentSelectedProduct.price.ToString());
                 
                break;
            case TransactionResult.Failed:
                m_storeState = StoreStae.FAILED;
                AnalyticsEventHandler.InAppStore(
                    _Transaction.PurchasedProduct.productID,
                    _Transaction.PurchasedProduct.Description,
                    _Transaction.PurchasedProduct.Receipt,
                    "Fail",
                    m_currentSelectedProduct.m_eCurrencyType,
                    new GalneLin.CurrencyHolder(m_currentSelectedProduct.m_qtyGiven, m_currentSelectedProduct.m_qtyGiven)
               );
                break;
            case TransactionResult.Cancelled:
                m_storeState = StoreStae.CANCELLED;
                break;
        }
    }

    private string GetPurchaseDetails(string a_receipt, ref IAPVerification.PurchaseDetails purchaseDetails)
    {
		Debug.Log ("Rec-->>: ");
        // Reads a receipt whose "json" entry is itself a JSON string. For example, an inner object
        // {"purchaseToken":" abc ","orderId":"X"} fills orderId with "X" and returns "abc".
        // orderId, purchaseTime and purchaseState are copied into the details only when present,
        // and all values are trimmed.
        Dictionary<string, object> storeSpecific = MiniJSON.jsonDecode(a_receipt) as Dictionary<string, object>;
        if (storeSpecific != null && storeSpecific.ContainsKey("json"))
        {
            Dictionary<string, object> jsonStore = MiniJSON.jsonDecode(storeSpecific["json"].ToString()) as Dictionary<string, object>;
            if (jsonStore.ContainsKey("purchaseToken"))
            {
                if (jsonStore.ContainsKey("orderId"))
                {
                    purchaseDetails.orderId = jsonStore["orderId"].ToString().Trim();
                }
                if (jsonStore.ContainsKey("purchaseTime"))
                {
                    purchaseDetails.purchaseTime = jsonStore["purchaseTime"].ToString().Trim();
                }

                if (jsonStore.ContainsKey("purchaseState"))
                {
                    purchaseDetails.purchaseState = jsonStore["purchaseState"].ToString().Trim();
                }

                return jsonStore["purchaseToken"].ToString().Trim();
            }
        }

        // Sentinel checked by OnFinishedTransaction. It covers a receipt that is not a JSON
        // object, one with no "json" entry, or one with no purchaseToken.
        return "NULL";
    }

    /// <summary>
    /// Chooses the popup from the current m_storeState, not from the arguments, so callers must set
    /// the state first. Any open popup is closed before a new one is made, so at most one is
    /// tracked. NONE, RESTORED and any unlisted state show nothing.
    /// </summary>
    private void createPopUp(string _message = "", string _title = "")
    {
        switch (m_storeState)
        {
            case StoreStae.PROCESSING:
                if (m_popUp != null)
                {
                    m_popUp.Close();
                }
                // The processing popup takes no title or message, so the arguments are ignored in
                // this state.
                m_popUp = m_popUpManager.CreatePop("ProcessingPop", ePopupType.BYUSER, true);
                break;
            case StoreStae.CHECK_CONNECTION:
            case StoreStae.ISBILLING:
            case StoreStae.VERIFICATION_FAILED:
                if (m_popUp != null)
                {
                    m_popUp.Close();
                }
                m_popUp = m_popUpManager.CreatePop("PopUpMessageOneBtn", ePopupType.BYUSER, true);
                PopUpMessageOneBtn message = (PopUpMessageOneBtn)m_popUp;
                message.SetTitle = _title;
                message.SetMessage = _message;
                break;
            case StoreStae.PURCHASED:
            case StoreStae.CANCELLED:
            case StoreStae.SUSSESSED:
            case StoreStae.FAILED:
                if (m_popUp != null)
                {
                    m_popUp.Close();
                }
                m_popUp = m_popUpManager.CreatePop("PopUpMessageOneBtn", ePopupType.BYUSER, true);
                PopUpMessageOneBtn message2 = (PopUpMessageOneBtn)m_popUp;
                message2.SetTitle = _title;
                message2.SetMessage = _message;
                break;
            case StoreStae.REFUND:
                if (m_popUp != null)
                {
                    m_popUp.Close();
                }
                m_popUp = m_popUpManager.CreatePop("PopUpMessageOneBtn", ePopupType.BYUSER, true);
                PopUpMessageOneBtn message3 = (PopUpMessageOneBtn)m_popUp;
                message3.SetTitle = _title;
                message3.SetMessage = _message;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Call once per frame. Each state does its work and moves on, so a purchase takes several
    /// frames: PROCESSING, then CHECK_CONNECTION, then ISBILLING, then PURCHASED (about one
    /// second), and finally NONE with the purchase started.
    /// </summary>
    public void OnUpdate()
    {
        switch (m_storeState)
        {
            case StoreStae.NONE:
                // A purchase is pending with no popup open: after Max_ProcessTime seconds, for
                // example ten seconds of frames, restoreTransactions is called if online. Offline,
                // the timer just restarts and the check repeats.
                if (m_isProductPurchase && m_popUp == null)
                {
                    m_processingTimer += Time.deltaTime;
                    if (m_processingTimer > Max_ProcessTime)
                    {

                        m_processingTimer = 0;
                        Debug.Log("GaldeRa  : call if NOT CONSUME ");
                        if (Utility.CheckInternetConnection())
                        {
                            Unibiller.restoreTransactions();
                            m_isProductPurchase = false;
                        }
                    }
                }
                break;

            case StoreStae.PROCESSING:
                createPopUp();
                m_storeState = StoreStae.CHECK_CONNECTION;
                m_processingTimer = 0;
                m_isProcessingStart = true;
                break;

            case StoreStae.CHECK_CONNECTION:
                if (Utility.CheckInternetConnection())
                {
                    m_storeState = StoreStae.ISBILLING;
                    // Transactions are restored before buying, as each purchase passes through
                    // this step.
                    Unibiller.restoreTransactions();
                }
                else
                {
                    createPopUp(ScriptLocalization.Get("KEY_INTERNET_MSG"), ScriptLocalization.Get("KEY_INTERNET"));
                    m_storeState = StoreStae.NONE;

                }
                break;

            case StoreStae.ISBILLING:
                if (m_IsBillingReady)
                {
                    // Billing is ready, so a one-second countdown runs before initiatePurchase.
                    // Without a ready biller the user gets the sign-in warning and the flow stops.
                    m_timer = 1f;
                    m_storeState = StoreStae.PURCHASED;

                }
                else
                {
                    createPopUp(ScriptLocalization.Get("KEY_IPHONE_SIGN_IN_MSG"), ScriptLocalization.Get("KEY_WARNING"));
                    m_storeState = StoreStae.NONE;

                }
                break;

            case StoreStae.PURCHASED:
                m_timer -= Time.deltaTime;
                if (m_timer < 0)
                {
                    if (m_currentProduct != null)
                    {
                        m_storeState = StoreStae.NONE;
                        m_isProductPurchase = true;
                        Debug.Log("Galdera  : For Purchase the Product");
                        Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(m_currentProduct.productID), string.Empty);
                    }
                    // Cleared whether or not a purchase was started, so each request triggers at
                    // most one initiatePurchase.
                    m_currentProduct = null;
                }
                break;

            case StoreStae.SUSSESSED:
                m_currentSelectedProduct = null;
                m_storeState = StoreStae.NONE;
                break;

            case StoreStae.CANCELLED:
                createPopUp(ScriptLocalization.Get("KEY_TRAN_CANCLE"), m_currentSelectedProduct.Title);
                m_currentSelectedProduct = null;
                m_storeState = StoreStae.NONE;
                break;

            case StoreStae.FAILED:
                createPopUp(ScriptLocalization.Get("KEY_TRAN_FAIL"), m_currentSelectedProduct.Title);
                m_currentSelectedProduct = null;
                m_storeState = StoreStae.NONE;
                break;

            case StoreStae.VERIFICATION_FAILED:
                // The literal "NULL" is passed as the message text and the localized
                // verification-failed key as the title.
                createPopUp("NULL", ScriptLocalization.Get("KEY_VARIFICATION_FAILED"));
                m_currentSelectedProduct = null;
                m_storeState = StoreStae.NONE;
                break;
            default:
                break;
        }

        // Processing-popup timeout, active only after focus returned during a purchase. When it
        // expires the popup is closed. Offline, the state is briefly set to CHECK_CONNECTION only
        // so createPopUp shows the one-button internet message, and then it is overwritten with
        // NONE.
        if (m_popUp != null && !m_isProcessingStart)
        {
            if (m_popUp as Processing)
            {
                m_processingTimer += Time.deltaTime;
                if (m_processingTimer > Max_ProcessTime)
                {
                    m_popUp.Close();
                    m_processingTimer = 0;
                    if (!Utility.CheckInternetConnection())
                    {
                        m_storeState = StoreStae.CHECK_CONNECTION;
                        createPopUp(ScriptLocalization.Get("KEY_INTERNET_MSG"), ScriptLocalization.Get("KEY_WARNING"));
                    }
                    else
                    {
                        // Online, the timer is left half a second below the limit, so if the
                        // processing popup is still tracked the timeout check expires again after
                        // about half a second.
                        m_processingTimer = Max_ProcessTime - 0.5f;
                    }

                    m_storeState = StoreStae.NONE;
                }
            }
        }

    }

    public void OnApplicationPause(bool pauseStatus)
    {
    }

    /// <summary>
    /// Regaining focus during a purchase re-enables the processing-popup timeout in OnUpdate and
    /// restarts its timer if a Processing popup is open.
    /// </summary>
    public void OnApplicationFocus(bool focusStatus)
    {
        if (m_isProductPurchase && focusStatus)
        {
            m_isProcessingStart = false;
            if (m_popUp != null && m_popUp as Processing)
            {
                m_processingTimer = 0;
            }
        }
    }

    /// <summary>
    /// Runs once, gated by IsInitialised, and only after billing is ready. It hands the billing
    /// items and the store list to the InAPPStore callback, so m_StoreProductList must already be
    /// loaded.
    /// </summary>
    public void InitialisedStore()
    {
        if (!IsInitialised)
        {
            if (m_IsBillingReady)
            {
                if (m_UnibillPurchasedItem == null)
                {
                    m_UnibillPurchasedItem = Unibiller.AllPurchasableItems;
                }

                if (m_inAppStore.InitialisedProduct != null)
                    m_inAppStore.InitialisedProduct.Invoke(m_UnibillPurchasedItem, m_StoreProductList);
                IsInitialised = true;
                if (m_popUp != null)
                {
                    m_popUp.Close();
                }
            }
        }
    }

    /// <summary>
    /// Sorts the game's product list into the UI lists. IAP products with no free type go to gold
    /// or silver by product type, FREE goes to the free list and VGP to the offer list, and
    /// anything else is skipped. The lists are appended to without clearing, so a second call adds
    /// every product again.
    /// </summary>
    public void InitialisedDataList()
    {
        m_StoreProductList = GalneLin.GameManager.Instance.GetStoreProductList;
        foreach (UFZStroeProduct p in m_StoreProductList)
        {
            if (p.m_freeIapTYpe == FreeIAPType.EMPTY && p.m_Category == Category.IAP)
            {
                if (p.m_productType == ProductType.GOLD)
                {
                    m_goldList.Add(p);
                }
                else if (p.m_productType == ProductType.SILVER)
                {
                    m_silverList.Add(p);
                }
            }
            else if (p.m_Category == Category.FREE)
            {
                m_freeList.Add(p);
            }
            else if (p.m_Category == Category.VGP)
            {
                m_offerList.Add(p);
            }
        }
        m_IsInitialisedDataList = true;
    }

    public void UpdatePricingToolData()
    {
        var items = GalneLin.GameManager.Instance.PricingItemCollection;
        m_StoreProductList = GalneLin.GameManager.Instance.GetStoreProductList;

        foreach (UFZStroeProduct p in m_StoreProductList)
        {
            Item item = items.GetItem(p.productID);
            // Only pricing items whose category, parsed from its string with Category.MAX passed
            // to the parser, equals the product's own category are applied.
            if (item != null && Utility.ParseEnum<Category>(Category.MAX, item.Category) == p.m_Category)
            {
                if (p.m_productType == ProductType.GOLD)
                {
                    // Gold takes its quantity from Price2 and silver from Price1, and the int cast
                    // drops the fraction, so 500.9 becomes 500.
                    p.m_qtyGiven = (int)item.Price2;
                }
                else if (p.m_productType == ProductType.SILVER)
                {
                    p.m_qtyGiven = (int)item.Price1;
                }

                p.m_hasOffer = item.IsOnDiscount;
                if (p.m_hasOffer)
                {
                    p.m_offerPer = Utility.ParseStrToFloat(item.Discount);
                }

                // An Extra_1 that is empty or contains "null" in any letter case means no bonus.
                // Otherwise it is parsed as the free quantity, with 0 passed as the parse default.
                if (item.Extra_1.ToLower().Contains("null") || item.Extra_1 == string.Empty)
                {
                    p.m_hasFree = false;
                }
                else
                {
                    p.m_hasFree = true;
                    p.m_freeQty = Utility.ParseStrToInt(item.Extra_1, 0);
                }

                if (item.IsOnSale || item.IsHotSelling)
                {
                    p.m_hasMsg = true;
                    p.m_message = item.Extra_3;
                }
                else
                {
                    p.m_hasMsg = false;
                }

            }
        }

    }

    /// <summary>
    /// Online, a watch-video product shows a rewarded ad, and every other free type immediately
    /// marks the card inactive and greys it out. Offline, the internet popup is built directly
    /// because createPopUp would choose the layout from the purchase state.
    /// </summary>
    public void FreeProductEvent(UFZStroeProduct _Product, StoreItem _item)
    {
        if (Utility.CheckInternetConnection())
        {

            FreeIAPType free_IAPType = _Product.m_freeIapTYpe;
            switch (free_IAPType)
            {
                case FreeIAPType.WATCHVIDEO:
                    WaterFallModel.Instance.OnShowReward(FreeIAPType.WATCHVIDEO.ToString());

                    break;
                default:
                    _item.ISActive = false;
                    _item.SetButtonState();
                    break;
            }
        }
        else
        {
            if (m_popUp != null)
            {
                m_popUp.Close();
            }
            m_popUp = m_popUpManager.CreatePop("PopUpMessageOneBtn", ePopupType.BYUSER, true);
            PopUpMessageOneBtn message = (PopUpMessageOneBtn)m_popUp;
            message.SetTitle = ScriptLocalization.Get("KEY_INTERNET");
            message.SetMessage = ScriptLocalization.Get("KEY_INTERNET_MSG");
        }

    }

    /// <summary>
    /// Only queues the product and sets PROCESSING. The purchase itself starts frames later in
    /// OnUpdate, and _Quntity is not used.
    /// </summary>
    public void PurchaseGoldSilverProduct(UFZStroeProduct _Product, int _Quntity)
    {
        m_currentProduct = _Product;
        m_storeState = StoreStae.PROCESSING;
    }

    public void PurchaseSilverProduct(UFZStroeProduct _product)
    {
        int _Price = (int)_product.price;
        int _Quntity = _product.m_qtyGiven;
    }

    public void PurchaseVGPProduct(UpsightPurchase purchase)
    {
        if (purchase != null)
        {
            // The product is found by the purchase's identifier, and its quantity and price are
            // overwritten with the purchase's values before the normal purchase flow runs.
            m_currentProduct = m_StoreProductList.FirstOrDefault(p => p.productID.Equals(purchase.productIdentifier));
            m_currentProduct.m_qtyGiven = purchase.quantity;
            m_currentProduct.price = (float)purchase.price;
            m_storeState = StoreStae.PROCESSING;
        }
    }

    #region Biiling Event

    /// <summary>
    /// On success, this caches the purchasable items and initialises the store if the data list is
    /// ready. If the list loads later, InitialisedStore must be called then.
    /// </summary>
    private void OnBillingReady(UnibillState state)
    {
        if (state == UnibillState.SUCCESS)
        {
            m_IsBillingReady = true;
            m_UnibillPurchasedItem = Unibiller.AllPurchasableItems;

            if (m_IsInitialisedDataList)
            {
                InitialisedStore();
            }

        }
        else
        {
            m_IsBillingReady = false;
        }
    }

    private void OnPurchasedCompletEvent(PurchaseEvent _event)
    {
        // The platform receipt is stored on the matching product before it is passed to the
        // ConsumeProduct callback.
        UFZStroeProduct stroeProduct = m_StoreProductList.FirstOrDefault(p => p.productID.Equals(_event.PurchasedItem.Id));
        stroeProduct.Receipt = _event.Receipt;
        if (m_inAppStore.ConsumeProduct != null)
        {
            m_inAppStore.ConsumeProduct.Invoke(stroeProduct);
        }
    }

    private void OnPurcahsedComplete(PurchasableItem _item)
    {

    }

    private void OnPurchasedCancelled(PurchasableItem _item)
    {
        UFZStroeProduct stroeProduct = m_StoreProductList.FirstOrDefault(p => p.productID.Equals(_item.Id));
        if (m_inAppStore.PurchasedCancelled != null)
        {
            m_inAppStore.PurchasedCancelled.Invoke(stroeProduct);
        }
    }

    private void OnPurchasedFailed(PurchasableItem _item)
    {
        UFZStroeProduct stroeProduct = m_StoreProductList.FirstOrDefault(p => p.productID.Equals(_item.Id));
        if (m_inAppStore.PurchasedFailed != null)
        {
            m_inAppStore.PurchasedFailed.Invoke(stroeProduct);
        }
    }

    private void OnTransactionRestored(bool _sucess)
    {
        Debug.Log("Galdera  OnTransactionRestored  AllConsumablePurchasableItems" + _sucess);
    }

    private void OnPurchaseRefund(PurchasableItem _item)
    {
        // createPopUp reads the current state, so the refund message appears only if the state at
        // that moment is one that shows a message. The state is then reset to NONE.
        createPopUp("Refund Transation", "Refund");
        m_storeState = StoreStae.NONE;
    }



    #endregion

    /// <summary>
    /// Carries one purchase outcome to TranactionFinished. Receipt is what OnFinishedTransaction
    /// parses for the purchase token.
    /// </summary>
    public class Transaction
    {
        public TransactionResult Result;
        public UFZProduct PurchasedProduct;
        public int Quantity;
        public string Receipt;
    }
}
