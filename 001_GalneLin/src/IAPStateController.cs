/*
 * Runs the in-app purchase screen on top of the game's shared IAP store. OnInit hides the screen,
 * links it to the store and gives the store a pop-up manager. OnEnter starts billing when
 * possible, loads the gold and silver textures, builds the product lists once and shows the screen
 * for the selected tab. Button clicks go through ButtomClick to SetScreenActive, which shows only
 * the matching StoreScreen. OnLeave hides the screen and unloads the textures. Update and the
 * pause and focus events are passed to the store reference set in OnInit.
 */
using ZalreLia;
using System.Collections.Generic;
using UnityEngine;
using GalneLin;

public class IAPStateController : UIControllerBase
{
    [SerializeField] Material m_GoldMaterial;
    [SerializeField] Material m_SilverMaterial;
    [SerializeField] UIPlayTween m_tweenAnim;
    [SerializeField] StoreScreen[] m_storeScreen;
    [SerializeField] GameObject m_GoldButton;
    [SerializeField] GameObject m_SilverButton;
    [SerializeField] GameObject m_FreeButton;
    [SerializeField] GameObject m_MoreGameButton;
    [SerializeField] IAPTabControl m_IAPTabcontrol;

    /// <summary>
    /// The tab button whose screen is shown. OnEnter sets it from the state's selected tab and
    /// ButtomClick sets it to the clicked object.
    /// </summary>
    GameObject m_selectedButton;   
    Store m_IapStore;    
    /// <summary>
    /// Set by SetDataToGrid, so product lists are built on the first OnEnter only and kept on later
    /// entries.
    /// </summary>
    bool m_ISSetDataGrid;

    /// <summary>
    /// Loaded into the materials' main textures on each OnEnter and unloaded again in OnLeave.
    /// </summary>
    string m_silverMaterialPath = "IAPTexture/IAPSilver";
    string m_goldMaterialPath = "IAPTexture/IAPGold";

    void Start()
    {
        // All four buttons share one handler, which tells them apart by the IAPTabButton on the
        // clicked object.
        UIEventListener.Get(m_GoldButton).onClick += ButtomClick;
        UIEventListener.Get(m_SilverButton).onClick += ButtomClick;
        UIEventListener.Get(m_FreeButton).onClick += ButtomClick;
        UIEventListener.Get(m_MoreGameButton).onClick += ButtomClick;
    }

    void Update()
    {
        m_IapStore.OnUpdate();
    }

    void OnDestroy()
    {
    }

    void OnApplicationPause(bool pauseStatus)
    {
        m_IapStore.OnApplicationPause(pauseStatus);
    }

    void OnApplicationFocus(bool focusStatus)
    {
        m_IapStore.OnApplicationFocus(focusStatus);
    }


    public void SetDefaultTabScreen()
    {

    }

    public void PopulateScreen()
    {
    }

    public override void OnEnterAnimationStart()
    {      
        // The callback is added before Play so it catches this tween's finish, and
        // OnEnterAnimationEnd removes it so a later play does not call it again.
        EventDelegate.Add(m_tweenAnim.onFinished, OnEnterAnimationEnd);
        m_tweenAnim.Play(true);
    }

    public override void OnEnterAnimationEnd()
    {
        EventDelegate.Remove(m_tweenAnim.onFinished, OnEnterAnimationEnd);
    }

    public override void OnLeaveAnimationStart()
    {       
        EventDelegate.Add(m_tweenAnim.onFinished, OnLeaveAnimationEnd);
        // Plays the tween in reverse. When it finishes, OnLeaveAnimationEnd removes the callback
        // and deactivates the object.
        m_tweenAnim.Play(false);
    }

    public override void OnLeaveAnimationEnd()
    {
        EventDelegate.Remove(m_tweenAnim.onFinished, OnLeaveAnimationEnd);
        this.gameObject.SetActive(false);
    }

    public void OnInit()
    {
        // Starts hidden. OnEnter activates it.
        this.gameObject.SetActive(false);
        
        m_selectedButton = m_GoldButton;
        m_IapStore = GalneLin.GameManager.Instance.GetIAPStore;

        m_IapStore.IapControl = this;
        // GameObject.Find only returns an active object with this exact name, so without one in
        // the scene this line throws.
        m_IapStore.m_popUpManager = GameObject.Find("PopUpManager").GetComponent<RG.POPUP.PopUpManager>();
    }

    public void OnEnter()
    {
        // Billing starts only if it has not already started and a connection exists. When offline,
        // the screen still opens, and the next OnEnter tries again.
        if (!Unibiller.Initialised && Utility.CheckInternetConnection())
        {
            Unibiller.Initialise();
        }
        this.gameObject.SetActive(true);

        m_GoldMaterial.mainTexture = AssetBundles.LoadResource(m_goldMaterialPath) as Texture;
        m_SilverMaterial.mainTexture = AssetBundles.LoadResource(m_silverMaterialPath) as Texture;

        // Any tab other than GoldCoins, including FreeCoins and MoreGames, selects the silver
        // button here.
        if (((IAPState)m_stateBase).SelectIAPTab == eIAPTabs.GoldCoins)
        {           
            m_selectedButton = m_GoldButton;
        }
        else
        {
            m_selectedButton = m_SilverButton;
        }

        // The data list is built once, but InitialisedStore runs on every entry.
        if (!m_IapStore.IsInitialisedDataList)
        {
            m_IapStore.InitialisedDataList();
        }

        m_IapStore.InitialisedStore();

        if (!m_ISSetDataGrid)
        {
            SetDataToGrid();
        }

        if (m_selectedButton != null)
        {
            IAPTabButton btn = m_selectedButton.GetComponent<IAPTabButton>();

            if (btn != null)
            {              
                // The tab highlight is synced first, then the matching screen is shown.
                // SetScreenActive gives that screen a start time of 0.1, and the next line sets
                // the first screen to 0.5. For example, if screen 0 is the gold screen and gold is
                // selected, its start time ends at 0.5.
                m_IAPTabcontrol.ChangeTabValue(btn);
                SetScreenActive(btn.TabButton);
                m_storeScreen[0].m_playAnimation.m_PlayStartTime = 0.5f;
            }
        }
    }

    public void OnLeave()
    {
        this.gameObject.SetActive(false);

        // Frees the texture loaded in OnEnter and clears the slot, so the next OnEnter assigns a
        // freshly loaded texture.
        Resources.UnloadAsset(m_SilverMaterial.mainTexture);
        m_SilverMaterial.mainTexture = null;

        Resources.UnloadAsset(m_GoldMaterial.mainTexture);
        m_GoldMaterial.mainTexture = null;
    }

    void SetDataToGrid()
    {
        foreach (StoreScreen iapScreen in m_storeScreen)
        {
            // Gold, silver and free screens each get their list from the store. MoreGames and
            // other types get none.
            switch (iapScreen.m_ScreenType)
            {
                case eIAPTabs.GoldCoins:
                    iapScreen.SetProductList = m_IapStore.GetGoldList;
                    iapScreen.CreateList();
                    break;
                case eIAPTabs.SilverCoins:
                    iapScreen.SetProductList = m_IapStore.GetSilverList;
                    iapScreen.CreateList();
                    break;
                case eIAPTabs.FreeCoins:
                    iapScreen.SetProductList = m_IapStore.GetFreeList;
                    iapScreen.CreateList();
                    break;
                case eIAPTabs.MoreGames:
                    break;
                default:
                    break;
            }
           
            // Every screen is left inactive, so only the one SetScreenActive turns on becomes
            // visible.
            iapScreen.gameObject.SetActive(false);
        }

        m_ISSetDataGrid = true;
    }

    void SetScreenActive(eIAPTabs _TabType)
    {
        foreach (StoreScreen iapScreen in m_storeScreen)
        {
            if (iapScreen.m_ScreenType == _TabType)
            {
                // Only the shown screen gets the placement callback and the 0.1 start time. Hidden
                // screens keep whatever they had.
                iapScreen.CallPlacementAction = OnPlacementEvent;
                iapScreen.m_playAnimation.m_PlayStartTime = 0.1f;
                iapScreen.gameObject.SetActive(true);
            }
            else
            {
                iapScreen.gameObject.SetActive(false);
            }
        }
    }

    void ButtomClick(GameObject _obj)
    {
        IAPTabButton btn = _obj.GetComponent<IAPTabButton>();

        if (btn != null)
        {           
            SetScreenActive(btn.TabButton);
        }

        // Stored even when the clicked object has no IAPTabButton, in which case no screen
        // changes.
        m_selectedButton = _obj;
    }

    public void PlayVFX(eCurrencyType _type)
    {
        (m_stateBase.MenuController as MainMenuUIController).TopBarController.PlayCurrencyGainVFX(_type);
    }

    public void updateTopBar()
    {
        (m_stateBase.MenuController as MainMenuUIController).UpdateTopBar();
    }

    /// <summary>
    /// Gold and silver request placements by fixed names. Any other tab requests nothing.
    /// </summary>
    void OnPlacementEvent(eIAPTabs _TabType)
    {
        switch (_TabType)
        {
            case eIAPTabs.GoldCoins:
                AddPlacement.Instance.ContentRequest("iap_gold");
                break;
            case eIAPTabs.SilverCoins:
                AddPlacement.Instance.ContentRequest("iap_silver");
                break;
            default:

                break;
        }
    }
}
