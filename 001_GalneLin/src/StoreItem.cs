/*
 * Store card behaviour for one product, built on NGUI widgets set in the inspector.
 * SetSilverGoldItem and SetFreeItem fill the card through SetCommon, which resets icons, copies
 * the product's type data and text, and toggles the offer, message and bonus sections. A click on
 * the card goes to OnProductPress, which forwards the stored product to the game's Store by
 * category. Store.FreeProductEvent can clear ISActive and call SetButtonState to grey the card out
 * and drop its click handler.
 */
using System;
using UnityEngine;
public class StoreItem : MonoBehaviour
{
    [SerializeField]
    private UITexture m_disableBG;
    [SerializeField]
    private UILabel m_packName;
    [SerializeField]
    private UILabel m_totalCoinsGiven;
    [SerializeField]
    private UILabel m_totalGoldGiven;
    [SerializeField]
    private GameObject m_offersRoot;
    [SerializeField]
    private UISprite m_offerImage;
    [SerializeField]
    private UILabel m_offerPercent;
    [SerializeField]
    private UILabel m_costLabel;
    [SerializeField]
    private UILabel m_offerCostLabel;
    [SerializeField]
    private GameObject m_msgRoot;
    [SerializeField]
    private UILabel m_msgLab1;
    [SerializeField]
    private UILabel m_msgLab2;
    [SerializeField]
    private GameObject m_coinsFreeRoot;
    [SerializeField]
    private UILabel m_coinsFreeLabel;
    [SerializeField]
    private IAPFreeTypeIconController m_freeTypeIconController;
    [SerializeField]
    private IAPGoldSilverTypeIconController m_goldIconController;
    [SerializeField]
    private IAPGoldSilverTypeIconController m_silverIconController;

    private ProductType m_productType;
    private FreeIAPType m_freeIapType;

    private UFZStroeProduct m_Product;
    /// <summary>
    /// Defaults to FREE until SetCommon copies the product's category, so an unfilled card routes
    /// clicks as a free item.
    /// </summary>
    private Category m_productCategory = Category.FREE;

    [SerializeField]
    private UIButtonScale m_buttonScale;

    /// <summary>
    /// Starts true. Once false, reset no longer attaches the click handler and SetButtonState shows
    /// the disabled look.
    /// </summary>
    private bool m_IsActive = true;



    public string CostLabel
    {
        get { return m_costLabel.text; }
        set { m_costLabel.text = value; }
    }

    public bool SetOfferVisibility
    {
        set { m_offersRoot.SetActive(value); }
    }

    /// <summary>
    /// Setting the percent or the offer cost also shows the offer group, so these setters need no
    /// separate visibility call.
    /// </summary>
    public string OfferPercent
    {
        set
        {
            m_offersRoot.SetActive(true);
            m_offerPercent.text = value;
        }
    }

    public string OfferCostLabel
    {
        get { return m_offerCostLabel.text; }
        set
        {
            m_offersRoot.SetActive(true);
            m_offerCostLabel.text = value;
        }

    }

    public string PackName
    {
        get { return m_packName.text; }
        set { m_packName.text = value; }
    }

    public int TotalCoinsGiven
    {
        // Parses the label text with Convert.ToInt32, so the getter throws if the label holds
        // non-numeric text.
        get { return Convert.ToInt32(m_totalCoinsGiven.text); }
        set { m_totalCoinsGiven.text = value.ToString(); }
    }

    public int TotalGoldGiven
    {
        get { return Convert.ToInt32(m_totalGoldGiven.text); }
        set { m_totalGoldGiven.text = value.ToString(); }
    }

    public string CoinsFreeGiven
    {
        get { return m_coinsFreeLabel.text; }
        set
        {
            m_coinsFreeRoot.SetActive(true);
            m_coinsFreeLabel.text = value;
        }
    }

    public bool SetMsgVisibility
    {
        set { m_msgRoot.SetActive(value); }
    }

    public string Msg1OnCard
    {
        set
        {
            m_msgRoot.SetActive(true);
            m_msgLab1.text = value;
        }

    }

    public string Msg2OnCard
    {
        set
        {
            m_msgRoot.SetActive(true);
            m_msgLab2.text = value;
        }

    }

    public bool SetCoinsFreeVisibility
    {
        set { m_coinsFreeRoot.SetActive(value); }
    }

    public string FreeLabel
    {
        set
        {
            m_coinsFreeRoot.SetActive(true);
            m_coinsFreeLabel.text = value;
        }
    }

    public Category ProductCategory
    {
        get { return m_productCategory; }
        set { m_productCategory = value; }
    }

    public ProductType ProductType
    {
        get { return m_productType; }
        set { m_productType = value; }
    }

    public FreeIAPType FreeIAPType
    {
        get { return m_freeIapType; }
        set { m_freeIapType = value; }
    }

    public bool ISActive
    {
        get { return m_IsActive; }
        set { m_IsActive = value; }
    }



    void OnDestroy()
    {
        if (UIEventListener.Get(this.gameObject).onClick != null)
        {
            UIEventListener.Get(this.gameObject).onClick -= new UIEventListener.VoidDelegate(OnProductPress);
        }
    }

    /// <summary>
    /// Applies the active or disabled look first, then hides all three icon types so only the one
    /// chosen later shows. A click handler is attached only while the card is active.
    /// </summary>
    private void reset()
    {
        SetButtonState();
        m_goldIconController.SetVisibility = false;
        m_silverIconController.SetVisibility = false;
        m_freeTypeIconController.FreeVisibility = false;
        if (m_IsActive)
        {
            UIEventListener.Get(this.gameObject).onClick += new UIEventListener.VoidDelegate(OnProductPress);
        }
    }

    private void SetCommon(UFZStroeProduct a_product)
    {
        reset();
        m_Product = a_product;
        m_productCategory = a_product.m_Category;
        ProductType = a_product.m_productType;
        FreeIAPType = a_product.m_freeIapTYpe;
        PackName = a_product.Title;
        // Both the coin and gold labels receive the same quantity.
        TotalCoinsGiven = a_product.m_qtyGiven;
        TotalGoldGiven = a_product.m_qtyGiven;
        if (a_product.m_hasOffer)
        {
            SetOfferVisibility = true;
            OfferPercent = a_product.m_offerPer.ToString() + "%";
            CostLabel = a_product.priceLable;
        }
        else
        {
            CostLabel = a_product.priceLable;
            SetOfferVisibility = false;
        }

        if (a_product.m_hasMsg)
        {
            SetMsgVisibility = true;
            // The message is split on spaces into the two card labels, and words after the second
            // are dropped. "HOT DEAL NOW" shows "HOT" and "DEAL", and a one-word message fills
            // only the first label.
            string[] lables = a_product.m_message.Split(' ');
            if (lables.Length > 1)
            {
                Msg1OnCard = lables[0];
                Msg2OnCard = lables[1];
            }
            else
            {
                Msg1OnCard = a_product.m_message;
                Msg2OnCard = string.Empty;
            }
        }
        else
        {
            SetMsgVisibility = false;
        }

        if (a_product.m_hasFree)
        {
            SetCoinsFreeVisibility = true;
            // The bonus is shown with a plus sign, so a free quantity of 50 reads "+50".
            FreeLabel = "+" + a_product.m_freeQty;
        }
        else
        {
            SetCoinsFreeVisibility = false;
        }
    }

    public void SetSilverGoldItem(UFZStroeProduct a_product)
    {
        SetCommon(a_product);

        if (a_product.m_productType == ProductType.GOLD)
        {
            m_goldIconController.SetVisibility = true;
            m_goldIconController.PackIcon = a_product.m_spriteName;
        }
        else
        {
            m_silverIconController.SetVisibility = true;
            m_silverIconController.PackIcon = a_product.m_spriteName;
        }

    }

    /// <summary>
    /// Inactive cards show the disable overlay, stop the press-scale effect and lose their click
    /// handler, so further presses do nothing.
    /// </summary>
    public void SetButtonState()
    {

        if (m_IsActive)
        {
            m_disableBG.enabled = false;
            m_buttonScale.enabled = true;
        }
        else
        {
            m_disableBG.enabled = true;
            m_buttonScale.enabled = false;
            if (UIEventListener.Get(this.gameObject).onClick != null)
            {
                UIEventListener.Get(this.gameObject).onClick -= new UIEventListener.VoidDelegate(OnProductPress);
            }
        }

    }

    public void SetFreeItem(UFZStroeProduct a_product)
    {
        SetCommon(a_product);
        m_freeTypeIconController.SetFreeTypeCard(a_product);

    }

    /// <summary>
    /// Gold and silver IAP cards both request a purchase with quantity 1. Free cards pass this card
    /// along so the store can disable it, and any other category is ignored.
    /// </summary>
    void OnProductPress(GameObject _obj)
    {
        if (ProductCategory == Category.IAP)
        {
            if (ProductType == ProductType.GOLD)
            {
                GalneLin.GameManager.Instance.GetIAPStore.PurchaseGoldSilverProduct(m_Product, 1);
            }
            else if (ProductType == ProductType.SILVER)
            {
                GalneLin.GameManager.Instance.GetIAPStore.PurchaseGoldSilverProduct(m_Product, 1);
            }
        }
        else if (ProductCategory == Category.FREE)
        {
            GalneLin.GameManager.Instance.GetIAPStore.FreeProductEvent(m_Product, this);
            Debug.Log(" Select All free Item");
        }
    }

    protected void LoadPackIcon(string a_path)
    {
    }

    public void UnloadAsset()
    {

    }
}
