/*
 * Drives the pre-fight screen: the player and opponent names, levels, upgrade bars, equipment
 * icons, fight rules, reward and fight button. SetScreen fills the screen from the
 * PreFightUIManager, which must first be assigned through the property. OnTransitionDone then
 * rechecks the fight conditions and may show an incompatible-zombie popup after a delay. When the
 * player's zombie does not meet the fight's class or character rule, the fight button leads to a
 * try-out or to the store instead of the fight callback. Refill and upgrade-delivery callbacks on
 * the player zombie redraw the player's bars and are cleared on leaving.
 */
using UnityEngine;
using GalneLin;
using System;
using I2.Loc;
using eFacebook;
using RGFacebook;
using RGSocial;
using RGUnity;

public class PrefightScreenController : MonoBehaviour
{
    [SerializeField]
    UILabel m_labIncompatibleZombie;

    [SerializeField]
    UILabel m_labFight;

    [SerializeField]
    UILabel m_labFightType;

    [SerializeField]
    UIGrid m_gridFIghtInfo;

    [SerializeField]
    GameObject m_gridKnucklesOnly;

    [SerializeField]
    GameObject m_gridVenomDrain;

    [SerializeField]
    UILabel m_labFightReward;

    [SerializeField]
    UISprite m_fightRewardIcon;

    //Player Icon
    [SerializeField]
    UILabel m_labZombieName;

    [SerializeField]
    UILabel m_labRatingVal;

    [SerializeField]
    UILabel m_labSpeedVal;

    [SerializeField]
    BattleUseStructure m_energyPlRoot;

    [SerializeField]
    UpgradeBarStructure m_healthPlRoot;

    [SerializeField]
    UpgradeBarStructure m_powerPlRoot;

    [SerializeField]
    UpgradeBarStructure m_specialPlRoot;



    //Button
    [SerializeField]
    UIButton m_btnStore;

    [SerializeField]
    UIButton m_btnFight;

    [SerializeField]
    UILabel m_labFightBtnLabel;

    [SerializeField]
    UIButton m_playerArmorBtn;

    [SerializeField]
    UIButton m_playerWeaponBtn;

    [SerializeField]
    Color m_equipmentIconDisableColor;

    [SerializeField]
    Color m_equipmentIconEnableColor;

    [SerializeField]
    Color m_equipmentDurabilityZeroColor;


    //PlayerProgressBar
    [SerializeField]
    Color m_greaterMaxBarColor;

    [SerializeField]
    Color m_greaterMaxAchievableBarColor;

    [SerializeField]
    Color m_greaterCurrentBarColor;

    [SerializeField]
    Color m_greaterBarValueColor;

    [SerializeField]
    Color m_lessMaxBarColor;

    [SerializeField]
    Color m_lessMaxAchievableBarColor;

    [SerializeField]
    Color m_lessCurrentBarColor;

    [SerializeField]
    Color m_lessBarValueColor;

    [SerializeField]
    Color m_fightBtnfontColor;

    [SerializeField]
    Color m_fightBtnColorNormalColor;

    [SerializeField]
    Color m_fightBtnColorOnIncompatibleAlert;

    //** Opponent *//
    [SerializeField]
    UILabel m_labZombieNameOpp;

    [SerializeField]
    UILabel m_labRatingValOpp;

    [SerializeField]
    UILabel m_labSpeedValOpp;

    [SerializeField]
    UpgradeBarStructure m_healthOppRoot;

    [SerializeField]
    UpgradeBarStructure m_powerOppRoot;

    [SerializeField]
    UpgradeBarStructure m_specialOppRoot;

    [SerializeField]
    PreFightBoostHandler m_boostHandler;

    [SerializeField]
    public ParticleSystem m_particleArmor;

    [SerializeField]
    public ParticleSystem m_particleWeapon;

    [SerializeField]
    UISprite m_armorIconOpp;

    [SerializeField]
    UISprite m_weaponIconOpp;

    /// <summary>
    /// Delay in seconds before the incompatible-zombie popup opens after the transition; passed to
    /// Invoke.
    /// </summary>
    [SerializeField]
    float m_showIncompabilityAlertAfterTime;

    [SerializeField]UILabel m_fightEnergyLab;
    public UILabel m_fightLab;
    public UILabel m_fightFtueTryOutLab;
    PreFightUIManager m_uiManager;

    public BattleUseConsumtionAnimController m_consumptionAnimController;
    IncompatibleZombiePopup m_popup;
    PrefightState m_state;
    PreFightConditionsManager m_prefightConditionsManager;
    /// <summary>
    /// Result of the latest condition check; read by the incompatibility checks, the alert text and
    /// the store preselection, so it must be created before any of them run.
    /// </summary>
    PreFightConditionsManager.PreFightResult m_prefightConditionresult;
    AbstractZombieConfig m_tryOutZombieConfig;
    /// <summary>
    /// Set only from the popup's IsTryOut and reset by SetScreen; it decides whether the fight
    /// button starts a try-out.
    /// </summary>
    bool m_isTryOutPossible = false;

    MyDelegates.DelegateVoid m_onFightClicked; 
    MyDelegates.DelegateVoid m_onStoreClicked;

    public PreFightUIManager PreFightUIManager
    {
        set { m_uiManager = value; }
    }

    public UpgradeBarStructure PlayerHealthBar
    {
        get { return m_healthPlRoot; }
    }

    public UpgradeBarStructure PlayerDamageBar
    {
        get { return m_powerPlRoot; }
    }

    public UpgradeBarStructure PlayerSpecialBar
    {
        get { return m_specialPlRoot; }
    }

    public UpgradeBarStructure OppHealthBar
    {
        get { return m_healthOppRoot; }
    }

    public UpgradeBarStructure OppDamageBar
    {
        get { return m_powerOppRoot; }
    }

    public UpgradeBarStructure OppSpecialBar
    {
        get { return m_specialOppRoot; }
    }

    public PreFightBoostHandler PrefightBoostHandler
    {
        get { return m_boostHandler; }
    }

    public bool IsTryOutMatch
    {
        get { return m_isTryOutPossible; }
    }

    void Start()
    {
    }

    /// <summary>
    /// Clears callbacks and stops the low-energy animation so the player zombie does not keep
    /// calling into a destroyed screen.
    /// </summary>
    void OnDestroy()
    {
        LeaveScreen();
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {

    }

    /// <summary>
    /// Drops both button callbacks so later clicks do nothing, stops the low-energy animation, and
    /// unhooks the timer callbacks. Reads m_uiManager.CurrentFight, so the UI manager must already
    /// be set.
    /// </summary>
    public void LeaveScreen()
    {
        m_onFightClicked = null;
        m_onStoreClicked = null;
        CheckAndPlayLowEnergyAnimation(false);//stop animation
        if (m_uiManager != null && m_uiManager.PlayerZombie != null)
        {
            RemoveTimerCallBack();
        }
    }

    public void RegisterCallBackForStoreAndFight(MyDelegates.DelegateVoid a_fight, MyDelegates.DelegateVoid a_store)
    {
        m_onFightClicked = a_fight;
        m_onStoreClicked = a_store;
    }

    /// <summary>
    /// The order matters. The try-out flag is reset and the condition result is rebuilt before
    /// anything reads them. The player's bars are drawn by SetZombieUpgrades. Each opponent bar is
    /// coloured by comparing the opponent's value against the player's. Timer callbacks are hooked
    /// only for a purchased zombie.
    /// </summary>
    public void SetScreen(PrefightState a_state)
    {
        m_isTryOutPossible = false;
        CreatePrefightConditionsManager();
        m_state = a_state;
        m_boostHandler.SetBoostOnScreen(m_uiManager);
        m_labIncompatibleZombie.gameObject.SetActive(false);
        m_labFight.text = ScriptLocalization.Get(GetFightName());
        SetFightTypeAndReward();
        // Setting player's Ui data   
        m_labZombieName.text = ScriptLocalization.Get(m_uiManager.PlayerZombie.Name).ToUpper();
        m_labRatingVal.text = m_uiManager.PlayerZombie.ZombieLevel.ToString();
        m_labSpeedVal.gameObject.SetActive(false);
        SetZombieUpgrades(m_uiManager.PlayerZombie.Key);
        // Setting Opponent's Ui data
        m_labZombieNameOpp.text = ScriptLocalization.Get(m_uiManager.OpponentZombieConfig.MyZombie.Name).ToUpper();
        m_labRatingValOpp.text = m_uiManager.OpponentZombieConfig.MyZombie.ZombieLevel.ToString();
        m_labSpeedValOpp.gameObject.SetActive(false);

        //Characcter Zombie upgrade progres bar
        SetUpgradeBar(m_healthOppRoot, GameManager.Instance.MenuConfigObj.MaxHealthProgressBarValue, m_uiManager.CurrentLevelHealthUpgradeValueOpp, m_uiManager.CurrentLevelHealthUpgradeValuePlayer, m_uiManager.MaxHealthUpgradeValueOpp);

        SetUpgradeBar(m_powerOppRoot, GameManager.Instance.MenuConfigObj.MaxDamageProgressBarValue, m_uiManager.CurrentLevelDamageUpgradeValueOpp, m_uiManager.CurrentLevelDamageUpgradeValuePlayer, m_uiManager.MaxDamageUpgradeValueOpp);

        SetUpgradeBar(m_specialOppRoot, GameManager.Instance.MenuConfigObj.MaxSPProgressBarValue, (int)m_uiManager.CurrentSPForOpp, (int)m_uiManager.CurrentSPForPl, (int)m_uiManager.MaxSPForOpp);
       
        if (m_uiManager.PlayerZombie.IsPurchased)
        {
            SetBattleUseRefillTimerCallBack();
            SetUpgradeDeliveryTimerCallBack();
        }

        SetFightButton(null);
    }

    /// <summary>
    /// A tie counts as ahead. For example, owner 5 against other 5 picks the "greater" colours;
    /// owner 4 against other 5 picks the "less" colours. The bar itself shows the owner's value
    /// against the maximum and the owner's achievable value.
    /// </summary>
    public void SetUpgradeBar(UpgradeBarStructure a_ownerUpgradeBar, int a_maxValue, int a_ownerCurrentUpgradeVal, int a_othersCurrentUpgradeVal, int a_achievableForOwner)
    {
        if (a_ownerCurrentUpgradeVal >= a_othersCurrentUpgradeVal)
        {
            a_ownerUpgradeBar.SetProgressBarColorTheme(m_greaterMaxBarColor,
                                                       m_greaterMaxAchievableBarColor,
                                                       m_greaterCurrentBarColor,
                                                       m_greaterBarValueColor
                                                       );
        }
        else
        {
            a_ownerUpgradeBar.SetProgressBarColorTheme(m_lessMaxBarColor,
                                                       m_lessMaxAchievableBarColor,
                                                       m_lessCurrentBarColor,
                                                       m_lessBarValueColor
                                                       );
        }

        a_ownerUpgradeBar.SetProgressBar(a_maxValue, a_ownerCurrentUpgradeVal, a_achievableForOwner, 0, 0, null);
    }

    /// <summary>
    /// No equipment gives the disabled colour. Equipment with no battle slots left gives the
    /// zero-durability colour, but only when durability is checked. Anything else gives the enabled
    /// colour.
    /// </summary>
    void SetEquipmentIcon(UISprite a_spr, Equipment a_equip, bool a_checkDurability = true)
    {
        if (a_equip != null)
        {
            if (a_equip.BattleSlots <= 0 && a_checkDurability)
            {
                a_spr.color = m_equipmentDurabilityZeroColor;
            }
            else
            {
                a_spr.color = m_equipmentIconEnableColor;
            }
        }
        else
        {
            a_spr.color = m_equipmentIconDisableColor;
        }
        
    }

    /// <summary>
    /// Same colour rule as the sprite overload, but written to the button's defaultColor so it
    /// survives the hover and press colour changes.
    /// </summary>
    void SetEquipmentIcon(UIButton a_spr, Equipment a_equip, bool a_checkDurability = true)
    {
        if (a_equip != null)
        {
            if (a_equip.BattleSlots <= 0 && a_checkDurability)
            {
                a_spr.defaultColor = m_equipmentDurabilityZeroColor;
            }
            else
            {
                a_spr.defaultColor = m_equipmentIconEnableColor;
            }
        }
        else
        {
            a_spr.defaultColor = m_equipmentIconDisableColor;
        }

    }

    public void SetEquipmentIconInknucklesOnlyAfterUnequiping()
    {
        SetEquipmentIcon(m_playerArmorBtn, m_uiManager.PlayerArmor, false);
        SetEquipmentIcon(m_playerWeaponBtn, m_uiManager.PlayerWeapon, false);
    }

    /// <summary>
    /// Both player buttons are re-enabled first so a disable left from an earlier fight is undone.
    /// Opponent icons skip the durability check, so any equipped opponent item gets the enabled
    /// colour. That colour match then triggers the opponent's particle effects.
    /// </summary>
    void SetEquipmentIcons()
    {
        EnableBtn(m_playerArmorBtn);
        EnableBtn(m_playerWeaponBtn);

        SetEquipmentIcon(m_armorIconOpp, m_uiManager.OppenentArmor, false);
        SetEquipmentIcon(m_weaponIconOpp, m_uiManager.OpponentWeapon, false);

        SetEquipmentIcon(m_playerArmorBtn, m_uiManager.PlayerArmor, true);
        SetEquipmentIcon(m_playerWeaponBtn, m_uiManager.PlayerWeapon, true);

        // In a knuckles-only fight the weapon button is greyed and made unclickable, whatever
        // weapon is equipped.
        if (m_uiManager.CurrentFight.KnucklesOnly == eFightEquipmentPermission.YES)
        {
            m_playerWeaponBtn.disabledColor = m_equipmentIconDisableColor;
            DisableBtn(m_playerWeaponBtn);
        }

        if (m_armorIconOpp.color == m_equipmentIconEnableColor)
        {
            m_particleArmor.Play(true);
        }

        if (m_weaponIconOpp.color == m_equipmentIconEnableColor)
        {
            m_particleWeapon.Play(true);
        }
        
    }

    /// <summary>
    /// Every UIButton on the object is handled, since one object can carry several. Turning off the
    /// collider stops clicks. The optional label gets the fight font colour at half alpha, for
    /// example alpha 1 becomes 0.5.
    /// </summary>
    void DisableBtn(UIButton a_button, UILabel a_label = null)
    {
        UIButton[] btnColors = a_button.gameObject.GetComponents<UIButton>();
        
        for (int i = 0; i < btnColors.Length; i++)
        {
            btnColors[i].enabled = false;
            btnColors[i].collider.enabled = false;
            btnColors[i].enabled = true;
        }

        if(a_label != null)
        {
            a_label.color = new Color(m_fightBtnfontColor.r, m_fightBtnfontColor.g, m_fightBtnfontColor.b, m_fightBtnfontColor.a / 2);
        }
    }

    void ChangeBtnColor(UIButton a_button, UILabel a_label, Color a_btnColor, Color a_fontColor)
    {
        UIButton[] btnColors = a_button.gameObject.GetComponents<UIButton>();

        for (int i = 0; i < btnColors.Length; i++)
        {
            btnColors[i].defaultColor = a_btnColor;
        }
        a_label.color = a_fontColor;
    }

    /// <summary>
    /// Reverse of DisableBtn: turns the colliders back on and restores the label to the full fight
    /// font colour.
    /// </summary>
    void EnableBtn(UIButton a_button, UILabel a_label = null)
    {
        UIButton[] btnColors = a_button.gameObject.GetComponents<UIButton>();

        for (int i = 0; i < btnColors.Length; i++)
        {
            btnColors[i].enabled = false;
            btnColors[i].collider.enabled = true;
            btnColors[i].enabled = true;
        }

        if(a_label != null)
        {
            a_label.color = m_fightBtnfontColor;
        }
    }

    /// <summary>
    /// Returns a localization key. For league fights, ZombieId "NULL" together with class MAX is
    /// the open case, a set ZombieId wins over the class, and otherwise the class picks the key.
    /// Other fight types map by type. Any unmatched case returns string.Empty.
    /// </summary>
    string GetFightName()
    {
        FightModeBase f_fightBase = GameManager.Instance.CurrentFightMode;

        if (f_fightBase.FightType == eFightType.LEAGUE_FIGHT)
        {
            if (f_fightBase.ZombieId == "NULL" && f_fightBase.ZombieClass == eZombieType.MAX)
            {
                return "KEY_ANYTHING_GOES";
            }
            else if (f_fightBase.ZombieId != "NULL")
            {
                return "KEY_CHARACTER_SPECIFIC";
            }
            else if (f_fightBase.ZombieClass == eZombieType.BRUTE)
            {
                return "KEY_BRUTE_FIGHT";
            }
            else if (f_fightBase.ZombieClass == eZombieType.MAULER)
            {
                return "KEY_MAULER_FIGHT";
            }
            else if (f_fightBase.ZombieClass == eZombieType.STALKER)
            {
                return "KEY_STALKER_FIGHT";
            }
        }
        else
        {
            if (f_fightBase.FightType == eFightType.WRANGLER_FIGHT)
            {
                return "KEY_WRANGLER_INVITE";
            }
            else if (f_fightBase.FightType == eFightType.GRIND_FIGHT)
            {
                return "KEY_GRIND_FIGHT";
            }
            else if (f_fightBase.FightType == eFightType.BOSS_FIGHT)
            {
                return "KEY_BOSS_FIGHT";
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Both rule icons are hidden first so values from an earlier fight do not linger. The grid is
    /// repositioned after toggling so the visible icons close up.
    /// </summary>
    void SetFightTypeAndReward()
    {
        FightModeBase f_fightBase = GameManager.Instance.CurrentFightMode;                
        m_gridKnucklesOnly.SetActive(false);
        m_gridVenomDrain.SetActive(false);

        if (f_fightBase.KnucklesOnly == eFightEquipmentPermission.YES)
        {
            m_gridKnucklesOnly.SetActive(true);            
        }

        if (f_fightBase.VenomDrainRate > 0)
        {
            m_gridVenomDrain.SetActive(true);
        }

        m_gridFIghtInfo.Reposition();
        SetReward(f_fightBase);
    }

    /// <summary>
    /// Once the tutorial is complete or forced complete and no try-out text is given, the energy
    /// cost and fight labels are shown. In every other case the single try-out label shows the
    /// given text, or the localized fight text when none is given.
    /// </summary>
    public void SetFightButton(string a_tryout = null)
    {
        GameManager f_gm = GameManager.Instance;
        if (f_gm.MyFtueManager.CurrentStage == eFtuePhases.FTUE_COMPLET ||
            f_gm.MyFtueManager.CurrentStage == eFtuePhases.FTUE_FORCE_COMPLETE)
        {
            if (a_tryout == null)
            {
                m_fightEnergyLab.gameObject.SetActive(true);
                m_fightLab.gameObject.SetActive(true);
                m_fightFtueTryOutLab.gameObject.SetActive(false);
                m_fightEnergyLab.text = m_uiManager.CurrentFight.ZombieBattleUse.ToString();//energy cost for prefight(typically the same as health cost)
            }
            else
            {
                
                m_fightEnergyLab.gameObject.SetActive(false);
                m_fightLab.gameObject.SetActive(false);
                m_fightFtueTryOutLab.gameObject.SetActive(true);
                if(a_tryout != null)
                {
                    m_fightFtueTryOutLab.text = a_tryout;
                }
                else
                {
                    m_fightFtueTryOutLab.text = ScriptLocalization.Get("KEY_FIGHT");
                }                
            }
            
        }
        else
        {
            
            m_fightEnergyLab.gameObject.SetActive(false);
            m_fightLab.gameObject.SetActive(false);
            m_fightFtueTryOutLab.gameObject.SetActive(true);
            if(a_tryout != null)
            {
                m_fightFtueTryOutLab.text = a_tryout;
            }
            else
            {
                m_fightFtueTryOutLab.text = ScriptLocalization.Get("KEY_FIGHT");
            }            
        }
    }

    /// <summary>
    /// When incompatible, shows the warning label and schedules SetIncompatibleZombieAlert by name
    /// after a_time seconds, so renaming that method breaks the call. When compatible, it restores
    /// the fight button's colours and clickability, hides the label and returns false.
    /// </summary>
    bool CheckAndSetIncompatibleZombi(float a_time)
    {

        if (CheckForIncompatibleZombie())
        {
            m_labIncompatibleZombie.gameObject.SetActive(true);
            SetIncompatibleZombieText();
            Invoke("SetIncompatibleZombieAlert", a_time);
            return true;
        }
        else
        {
            EnableBtn(m_btnFight, m_labFightBtnLabel);
            ChangeBtnColor(m_btnFight, m_labFightBtnLabel, m_fightBtnColorNormalColor, m_fightBtnfontColor);
        }

        m_labIncompatibleZombie.gameObject.SetActive(false);
        return false;
    }

    /// <summary>
    /// The specific-character failure is checked first, so it wins when both rules fail. The class
    /// message is looked up by the enum's integer value in KEY_CLASS_ONLY.
    /// </summary>
    void SetIncompatibleZombieText()
    {
        FightModeBase f_fightBase = GameManager.Instance.CurrentFightMode;

        if (!m_prefightConditionresult.SpecificCharacterRes)
        {
            string message =ScriptLocalization.Get("KEY_ZOMBIE_ONLY");            
            m_labIncompatibleZombie.text = string.Format(message, ScriptLocalization.Get(GameManager.Instance.PlayerProfile.ZombieConfigMgr.GetZombieConfigByKey(f_fightBase.ZombieId).MyZombie.Name));
        }
        else if (!m_prefightConditionresult.CharacterClassRes)
        {
            m_labIncompatibleZombie.text = ScriptLocalization.Get(StringIdentifier.KEY_CLASS_ONLY[(int)f_fightBase.ZombieClass]);
            
        }
    }

    public void OnStoreClicked()
    {
        // Store preselection is written before the callback runs, so the store opens on the tab
        // that fixes the failed condition.
        SetGameConfigData();
        if (m_onStoreClicked != null)
        {
            m_onStoreClicked();
        }       
    }

    /// <summary>
    /// An incompatible zombie never reaches the fight callback. With a try-out available the
    /// try-out starts. Otherwise the popup is scheduled again after 0.001 seconds, which opens it
    /// almost at once.
    /// </summary>
    public void OnFightClicked()
    {
        if (CheckForIncompatibleZombie())
        {

            if (m_isTryOutPossible)
            {
                OnTryOutClicked();
            }
            else
            {
                if (CheckAndSetIncompatibleZombi(0.001f))
                {
                    return;
                }
            }
        }
        else
        {
            if (m_onFightClicked != null)
            {                
                m_onFightClicked();
            }           
        }
    }        

    void SetBattleUseRefillTimerCallBack()
    {
        // The zombie calls SetZombieUpgrades with its key when battle slots refill, so the energy
        // meter and bars redraw live.
        m_uiManager.PlayerZombie.RefillTimerCallback = SetZombieUpgrades;
    }

    void SetUpgradeDeliveryTimerCallBack()
    {
        // Hooked only while the next health upgrade is bought but not yet delivered; delivery then
        // redraws the player's bars.
        if (m_uiManager.PlayerZombie.NextHealthUpgrade != null && m_uiManager.PlayerZombie.NextHealthUpgrade.IsPurchased && !m_uiManager.PlayerZombie.NextHealthUpgrade.IsDelivered)
        {
            m_uiManager.PlayerZombie.UpgradeDeliveredCallback = SetZombieUpgrades;
        }
    }

    public void RemoveTimerCallBack()
    {
        if (m_uiManager != null && m_uiManager.PlayerZombie != null)
        {
            m_uiManager.PlayerZombie.RefillTimerCallback = null;
            m_uiManager.PlayerZombie.UpgradeDeliveredCallback = null;
        }
    }

    /// <summary>
    /// The key guard ignores callbacks for any zombie other than the one on screen. Each player bar
    /// is compared against the opponent's matching value.
    /// </summary>
    public void SetZombieUpgrades(string a_key)
    {
        if (a_key == m_uiManager.PlayerZombie.Key)
        {
            m_labRatingVal.text = m_uiManager.PlayerZombie.ZombieLevel.ToString();
            m_energyPlRoot.SetBattleUseProgressMeter(m_uiManager.TotalPurchasedBattleSlotsPlayer, m_uiManager.TotalFilledSlotsPlayer);
            SetUpgradeBar(m_healthPlRoot, GameManager.Instance.MenuConfigObj.MaxHealthProgressBarValue, m_uiManager.CurrentLevelHealthUpgradeValuePlayer, m_uiManager.CurrentLevelHealthUpgradeValueOpp, m_uiManager.MaxHealthUpgradeValuePlayer);
            SetUpgradeBar(m_powerPlRoot, GameManager.Instance.MenuConfigObj.MaxDamageProgressBarValue, m_uiManager.CurrentLevelDamageUpgradeValuePlayer, m_uiManager.CurrentLevelDamageUpgradeValueOpp, m_uiManager.MaxDamageUpgradeValuePlayer);
            SetUpgradeBar(m_specialPlRoot, GameManager.Instance.MenuConfigObj.MaxSPProgressBarValue, (int)m_uiManager.CurrentSPForPl, (int)m_uiManager.CurrentSPForOpp, (int)m_uiManager.MaxSPForPl);
        }        
    }

    /// <summary>
    /// A new manager is built on every call, so the result reflects the current selection and
    /// fight. SetScreen and OnTransitionDone both call it.
    /// </summary>
    void CreatePrefightConditionsManager()
    {
        m_prefightConditionsManager = new PreFightConditionsManager();        
        m_prefightConditionresult = m_prefightConditionsManager.CheckPreFightConditionsResult();
    }

    /// <summary>
    /// True when either the class rule or the specific-character rule fails.
    /// </summary>
    public bool CheckForIncompatibleZombie()
    {
        if (!m_prefightConditionresult.CharacterClassRes || !m_prefightConditionresult.SpecificCharacterRes)
        {
            return true;
        }
        return false;
    }

    void SetIncompatibleZombieAlert()
    {
        // The cast to MainMenuUIController throws if the state's menu controller is of another
        // type. The popup is given store and try-out handlers.
        m_popup = (IncompatibleZombiePopup)((MainMenuUIController)m_state.MenuController).PopupManager.CreatePop("IncompatibleZombiePopup", ePopupType.BYGAME, true);
        m_popup.SetPopUp(OnPopupStoreClicked,OnTryOutClicked);
        m_isTryOutPossible = m_popup.IsTryOut;
        if(m_popup.IsTryOut)
        {
            m_tryOutZombieConfig = m_popup.TryOutZombieConfig;
            // Builds the button text from the remaining try-outs. For example, a count of 2 gives
            // the localized try-out text followed by " [ 2 ]".
            string tryout = ScriptLocalization.Get("KEY_TRY_OUT") + " [ "+m_tryOutZombieConfig.MyZombie.TryOutCount +" ]";
            SetFightButton(tryout);
        }
    }

    /// <summary>
    /// The popup is closed before the store preselection is written and the store is opened.
    /// </summary>
    void OnPopupStoreClicked()
    {
        m_popup.Close();
        SetGameConfigData();
        m_uiManager.StoreClicked();
    }

    void OnTryOutClicked()
    {        
        TryOutCalculations();
        m_uiManager.TryOutClicked();
    }

    void TryOutCalculations()
    {
        // The current selection is kept in TemporaryZombieConfig before being replaced, so it can
        // be restored after the try-out. The cast throws if the try-out config is not a
        // PlayerZombieConfig. The count is decremented and saved before the fight starts.
        GameManager.Instance.PlayerProfile.ZombieConfigMgr.TemporaryZombieConfig = GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig;
        GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig = (PlayerZombieConfig)m_tryOutZombieConfig;
        m_tryOutZombieConfig.MyZombie.TryOutCount--;        
        m_tryOutZombieConfig.MyZombie.SaveTryOutCount();
    }

    /// <summary>
    /// Store entry settings are reset first, then set to match the failed rule, with the specific
    /// character taking precedence over the class.
    /// </summary>
    void SetGameConfigData()
    {
        MenuConfig f_configObj = GameManager.Instance.MenuConfigObj;

        //reset store screen condition
        f_configObj.ResetStoreEntryConditions();

        //check for condition and set the store screen accordingly
        if (!m_prefightConditionresult.SpecificCharacterRes)
        {
            f_configObj.ZombieKeyToBeHightlightdInStore = GameManager.Instance.CurrentFightMode.ZombieId;
            f_configObj.SelectTabInStore = eStoreTab.Zombies;
        }
        else if (!m_prefightConditionresult.CharacterClassRes)
        {
            f_configObj.ZombieTypeToBeSelectedInStore = GameManager.Instance.CurrentFightMode.ZombieClass;
            f_configObj.SelectTabInStore = eStoreTab.Zombies;
        }
    }

    /// <summary>
    /// Conditions are rebuilt again because the selection may have changed since SetScreen.
    /// Equipment checks run only for a compatible zombie. The knuckles-only message and low-energy
    /// animation follow in every case.
    /// </summary>
    public void OnTransitionDone()
    {
        CreatePrefightConditionsManager();
        SetEquipmentIcons();
        bool a_isIncompatible = CheckAndSetIncompatibleZombi(m_showIncompabilityAlertAfterTime);

        if (!a_isIncompatible)
        {
            m_uiManager.CheckAndSetEquipment(m_prefightConditionresult);
        }

        CheckAndPlayKnucklesOnlyPrefightMsg();
        CheckAndPlayLowEnergyAnimation(true);
    }

    /// <summary>
    /// Acts only when the fight costs more than the filled slots. For example, a cost of 3 with 2
    /// filled runs it, and a_isToPlay false asks it to stop. The cast throws if the energy root is
    /// of another type.
    /// </summary>
    void CheckAndPlayLowEnergyAnimation(bool a_isToPlay = true)
    {
        //play insufficient Battter animation on start
        if (m_uiManager.CurrentFight.ZombieBattleUse > m_uiManager.TotalFilledSlotsPlayer)
        {
            ((PrefightBattleUsestructure)m_energyPlRoot).PlayInsufficientEnergyAnimation(m_uiManager.TotalFilledSlotsPlayer, m_uiManager.TotalPurchasedBattleSlotsPlayer, a_isToPlay);
        }
    }

    /// <summary>
    /// After stopping, the meter is redrawn from current slot counts so it does not stay at an
    /// animated frame.
    /// </summary>
    public void StopAnimation()
    {
        ((PrefightBattleUsestructure)m_energyPlRoot).StopAnimation();
        m_energyPlRoot.SetBattleUseProgressMeter(m_uiManager.TotalPurchasedBattleSlotsPlayer, m_uiManager.TotalFilledSlotsPlayer);
    }

    void CheckAndPlayKnucklesOnlyPrefightMsg()
    {
        // Shown only for knuckles-only fights while the saved flag is false; this method does not
        // set that flag.
        if (!DataSaveUtility.Instance.GetBool("key_KnucklesOnlyMsgShownAtPrefight") && 
            GameManager.Instance.CurrentFightMode.KnucklesOnly == eFightEquipmentPermission.YES)
        {
            
            KnucklesOnlyMsgPopup f_popup = (KnucklesOnlyMsgPopup)((MainMenuUIController)m_state.MenuController).PopupManager.CreatePop("KnucklesOnlyUnlockedMsg", ePopupType.BYGAME, true);
            f_popup.SetPopup();
        }
    }

    public void OnWeaponClicked()
    {
        MoveToStore(eStoreTab.Weapons);
    }

    public void OnArmorClicked()
    {
        MoveToStore(eStoreTab.Armors);
    }

    /// <summary>
    /// "NULL" and MAX clear the zombie highlight and class filter, so the store opens only on the
    /// requested tab.
    /// </summary>
    void MoveToStore(eStoreTab a_tab)
    {
        MenuConfig f_configObj = GameManager.Instance.MenuConfigObj;
        f_configObj.ResetStoreEntryConditions();

        f_configObj.SelectTabInStore = a_tab;
        f_configObj.ZombieKeyToBeHightlightdInStore = "NULL";
        f_configObj.ZombieTypeToBeSelectedInStore = eZombieType.MAX;
        m_uiManager.StoreClicked();
    }   

    /// <summary>
    /// Gold wins when above zero, otherwise silver is shown. The value is multiplied by the
    /// win-count multiplier and truncated. For example, 101 silver at a 1.25 multiplier shows 126.
    /// </summary>
    void SetReward(FightModeBase a_fightBase)
    {
        int reward = 0;
        if ((int)a_fightBase.RewardOnWin.CurrencyReward.GoldCoins > 0)
        {
            reward = (int)a_fightBase.RewardOnWin.CurrencyReward.GoldCoins;
            m_fightRewardIcon.spriteName = "cash_topbar_icon";
        }
        else
        {
            reward = (int)a_fightBase.RewardOnWin.CurrencyReward.SilverCoins;
            m_fightRewardIcon.spriteName = "coin_topbar_icon";
        }
        m_labFightReward.text = ScriptLocalization.Get("KEY_REWARD") + " " + (int)(reward * GameManager.Instance.GetRewardMultiplier(a_fightBase.FightWins));              
    }

    /// <summary>
    /// Locks the top bar and the store button and drops the store callback while the consumption
    /// animation plays.
    /// </summary>
    public void HandlePrefightScreenWhileConsumptionAnim()
    {
        ((MainMenuUIController)m_state.MenuController).TopBarController.EnableTopBarButton(false);
        DisableBtn(m_btnStore);
        m_onStoreClicked = null;        
    }

    public void PlayVFXOnArmor()
    {
    }

    public void PlayVFXOnWeapon()
    {
    }
}
