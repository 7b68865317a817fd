using Custom.UFE;
using RG.POPUP;
using GalneLin;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class handles the popup that is shown when selecting an incompatible zombie for a fight.
/// </summary>
public class IncompatibleZombiePopup : PopUp
{
    /// <summary>
    /// An object that marks the zombie as incompatible.
    /// </summary>
    [SerializeField]
    private GameObject m_incompatibleIcon;

    /// <summary>
    /// Reference to a label that holds a text.
    /// </summary>
    [SerializeField]
    private UILabel m_popupText;

    /// <summary>
    /// Reference to store button.
    /// </summary>
    [SerializeField]
    private UIButton m_btnStore;

    /// <summary>
    /// Reference to try out button.
    /// </summary>
    [SerializeField]
    private UIButton m_btnTryOut;

    /// <summary>
    /// Reference to a text for try out count.
    /// </summary>
    [SerializeField]
    private UILabel m_labTryOut;

    /// <summary>
    /// Reference to a controller for fight type icon.
    /// </summary>
    [SerializeField]
    private FightTypeIconController m_fightTypeIconController;

    /// <summary>
    /// Used to zoom-in icon for character specific icon.
    /// </summary>
    public Vector3 m_characterSpecificTransform;

    /// <summary>
    /// True if the fight is character specific zombie type else false.
    /// </summary>
    private bool m_characterSpecific;

    /// <summary>
    /// Alert type of incompatible zombie.
    /// </summary>
    private eAlertType m_alertType = eAlertType.Store;

    /// <summary>
    /// Fight icon type.
    /// </summary>
    private FightTypeIconController.eFightIconType m_fightIconType;

    /// <summary>
    /// Action when store clicked.
    /// </summary>
    private MyDelegates.DelegateVoid m_onStoreClicked;

    /// <summary>
    /// Action when try out clicked.
    /// </summary>
    private MyDelegates.DelegateVoid m_onTryOutCLicked;

    /// <summary>
    /// Zombie config for try out.
    /// </summary>
    private AbstractZombieConfig m_tryOutZombieConfig;

    /// <summary>
    /// Fight zombie name.
    /// </summary>
    private string m_fightZombieName;

    /// <summary>
    /// True if the popup is for try out. Otherwise false.
    /// </summary>
    public bool IsTryOut
    {
        get
        {
            // The popup is a try-out offer only when SetPopUp found a zombie with try-outs left.
            return (m_alertType == eAlertType.TryOut) ? true : false;
        }
    }

    /// <summary>
    /// Gets the zombie config of try out.
    /// </summary>
    public AbstractZombieConfig TryOutZombieConfig
    {
        get
        {
            return m_tryOutZombieConfig;
        }
    }

    /// <summary>
    /// Invoked when the instance is initialized.
    /// </summary>
    public override void Start()
    {
        base.Start();
    }
       
    /// <summary>
    /// Invoked once per frame.
    /// </summary>
    public override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Sets the popup.
    /// </summary>
    /// <param name="a_onStore">Action when store clicked.</param>
    /// <param name="a_onTryOut">Action when try out clicked.</param>
    public void SetPopUp(MyDelegates.DelegateVoid a_onStore, MyDelegates.DelegateVoid a_onTryOut)
    {
        m_onStoreClicked = a_onStore;
        m_onTryOutCLicked = a_onTryOut;
        // The type must be decided before SetPopup, which reads m_alertType and
        // m_tryOutZombieConfig to choose buttons and text.
        m_alertType = SetPopupType();
        SetPopup();
    }

    /// <summary>
    /// Sets the type of the popup.
    /// </summary>
    /// <returns>Alert type of incompatible zombie.</returns>
    private eAlertType SetPopupType()
    {
        if (CHeckForTryOut())
        {
            return eAlertType.TryOut;
        }

        return eAlertType.Store;
    }

    /// <summary>
    /// Used to check whether the try out is possible or not.
    /// </summary>
    /// <returns>True if try out is possible. Otherwise false.</returns>
    private bool CHeckForTryOut()
    {
        // Also sets m_fightIconType as a side effect, so it must run before the switch below.
        m_fightZombieName = GetFightZombieName();

        switch (m_fightIconType)
        {
            // Handle all the fight type that try out is unnecessary.
            case FightTypeIconController.eFightIconType.AnythingGoes:
            case FightTypeIconController.eFightIconType.CharacterSpecific:
                // Open fights and fights against one named zombie never offer a try-out.
                return false;

            // Handle all the class fight type to find the possibility of try out.
            case FightTypeIconController.eFightIconType.BruteClass:
            case FightTypeIconController.eFightIconType.MaulerClass:
            case FightTypeIconController.eFightIconType.StalkerClass:
                return IsTryOutPossible();

            default:
                return false;
        }
    }

    /// <summary>
    /// Used to check whether the fight is against a specific zombie or not.
    /// </summary>
    /// <returns>True if fight is against a specific zombie. Otherwise false.</returns>
    private bool CheckForClassZombie()
    {
        // Despite its name this is true only for a fight against one specific zombie, not a class
        // fight.
        if (m_fightIconType == FightTypeIconController.eFightIconType.CharacterSpecific)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Used to check whether the try out is possible or not.
    /// </summary>
    /// <returns>True if try out is possible. Otherwise false.</returns>
    private bool IsTryOutPossible()
    {
        bool m_isFull;
        m_isFull = false;
        // Cleared so a result from an earlier call cannot leak into this one.
        m_tryOutZombieConfig = null;

        FightModeBase m_fight;
        m_fight = GameManager.Instance.CurrentFightMode;

        if(m_fight.IsTryOutEnable)
        {
            Dictionary<string, AbstractZombieConfig> collection;
            collection = GameManager.Instance.PlayerProfile.ZombieConfigMgr.GetAllZombieConfigsOfType(m_fight.ZombieClass);
            foreach (KeyValuePair<string, AbstractZombieConfig> entry in collection)
            {
                // Owning any zombie of the class is enough to rule out a try-out, even if an
                // unowned one has try-outs left.
                if (entry.Value.MyZombie.IsPurchased)
                {
                    m_isFull = true; // When purchased zombie collection is full there is no need for tryout.
                }
                else
                {
                    // Keeps the first unowned zombie in dictionary order that still has try-outs;
                    // later ones are ignored.
                    if (entry.Value.MyZombie.TryOutCount > 0 && m_tryOutZombieConfig == null)
                    {
                        m_tryOutZombieConfig = entry.Value; // When not purchased zombie is tryout zombie. Need first tryout zombie with tryout count > 0.
                    }
                }
            }

            if (m_isFull)
            {
                return false; // TryOut not possible.
            }

            if (m_tryOutZombieConfig != null)
            {
                return true; // TryOut is possible.
            }
        }

        return false;
    }

    /// <summary>
    /// Decrement the tryout count once player uses it.
    /// </summary>
    private void DoCalculation()
    {
        // The current selection is kept in TemporaryZombieConfig so it can be put back after the
        // try-out fight.
        GameManager.Instance.PlayerProfile.ZombieConfigMgr.TemporaryZombieConfig = GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig;
        // The cast throws if the try-out config is not a PlayerZombieConfig.
        GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig = (PlayerZombieConfig)m_tryOutZombieConfig;

        // Spends one try-out and saves it straight away, so the count drops even if the fight is
        // abandoned.
        m_tryOutZombieConfig.MyZombie.TryOutCount--;
        m_tryOutZombieConfig.MyZombie.SaveTryOutCount();        
    }

    /// <summary>
    /// Sets the view of the popup.
    /// </summary>
    private void SetPopup()
    {
        if (m_alertType == eAlertType.Store)
        {
            m_btnStore.gameObject.SetActive(true);
            m_btnTryOut.gameObject.SetActive(false);
        }
        else
        {
            m_btnStore.gameObject.SetActive(false);
            m_btnTryOut.gameObject.SetActive(true);
            // The count shown is the value before a try-out is spent, e.g. 3 shows as "[ 3 ]".
            m_labTryOut.text = I2.Loc.ScriptLocalization.Get("KEY_TRY_OUT") + "  [ " + m_tryOutZombieConfig.MyZombie.TryOutCount + " ]";
        }

        SetFightInfoText();

        if(m_fightIconType == FightTypeIconController.eFightIconType.CharacterSpecific)
        {
            // Only character-specific fights move the icon, using the inspector value
            // m_characterSpecificTransform.
            m_incompatibleIcon.transform.localPosition = m_characterSpecificTransform;
        }        

        m_fightTypeIconController.CreateIcon(m_fightIconType, m_incompatibleIcon, false);
    }

    /// <summary>
    /// Invoked when store clicked.
    /// </summary>
    public void OnStoreClicked()
    {
        if (m_onStoreClicked != null)
        {
            m_onStoreClicked();
        }
    }

    /// <summary>
    /// Invoked when try out clicked.
    /// </summary>
    public void OnTryOutClicked()
    {
        if (m_onTryOutCLicked != null)
        {
            m_onTryOutCLicked();
        }
    }

    /// <summary>
    /// Gets the fight zombie name.
    /// </summary>
    /// <returns>Fight zombie name.</returns>
    private string GetFightZombieName()
    {
        FightModeBase fight;
        fight = GameManager.Instance.CurrentFightMode;

        // "NULL" is the string used for no specific zombie, and eZombieType.MAX for no class.
        if (fight.ZombieId == "NULL" && fight.ZombieClass == eZombieType.MAX)
        {
            // An open fight returns an empty name.
            m_fightIconType = FightTypeIconController.eFightIconType.AnythingGoes;
        }
        else if (fight.ZombieId != "NULL")
        {
            m_fightIconType = FightTypeIconController.eFightIconType.CharacterSpecific;
            // Returns the zombie's name key; the key must exist in the config manager or this
            // dereferences null.
            return GameManager.Instance.PlayerProfile.ZombieConfigMgr.GetZombieConfigByKey(fight.ZombieId).MyZombie.Name;
        }
        else if (fight.ZombieClass != eZombieType.MAX)
        {
            // Class fights return a localization key, which SetFightInfoText localizes.
            return GetClassName(fight.ZombieClass);
        }

        return string.Empty;
    }

    /// <summary>
    /// Gets the zombie class name.
    /// </summary>
    /// <param name="a_class">Zombie class type.</param>
    /// <returns>Zomvbie class name.</returns>
    private string GetClassName(eZombieType a_class)
    {
        switch (a_class)
        {
            case eZombieType.BRUTE:
                // Each class case also records the matching icon type for CHeckForTryOut and
                // SetPopup.
                m_fightIconType = FightTypeIconController.eFightIconType.BruteClass;
                return "KEY_BRUTE_CLASS";

            case eZombieType.MAULER:
                m_fightIconType = FightTypeIconController.eFightIconType.MaulerClass;
                return "KEY_MAULER_CLASS";

            case eZombieType.STALKER:
                m_fightIconType = FightTypeIconController.eFightIconType.StalkerClass;
                return "KEY_STALKER_CLASS";

            default:
                // An unknown class leaves m_fightIconType unchanged.
                return string.Empty;
        }
    }

    /// <summary>
    /// Sets the fight info text.
    /// </summary>
    void SetFightInfoText()
    {
        // Four message keys, chosen by store or try-out and by one zombie or a whole class, each
        // filled with the localized zombie or class name.
        if (m_alertType == eAlertType.Store)
        {
            if (CheckForClassZombie())
            {
                string text = I2.Loc.ScriptLocalization.Get("KEY_INCOMPATIBLE_ZOMBIE_ALERT_MSG");
                m_popupText.text = string.Format(text, I2.Loc.ScriptLocalization.Get(m_fightZombieName));
            }
            else
            {
                string text = I2.Loc.ScriptLocalization.Get("KEY_INCOMPATIBLE_ZOMBIE_CLASS_ALERT_MSG");
                m_popupText.text = string.Format(text, I2.Loc.ScriptLocalization.Get(m_fightZombieName));
            }
        }
        else
        {
            if (CheckForClassZombie())
            {
                string text = I2.Loc.ScriptLocalization.Get("KEY_INCOMPATIBLE_ZOMBIE_ALERT_MSG_TRY_OUT");
                m_popupText.text = string.Format(text, I2.Loc.ScriptLocalization.Get(m_fightZombieName));
            }
            else
            {
                string text = I2.Loc.ScriptLocalization.Get("KEY_INCOMPATIBLE_ZOMBIE_CLASS_ALERT_MSG_TRY_OUT");
                m_popupText.text = string.Format(text, I2.Loc.ScriptLocalization.Get(m_fightZombieName));
            }
        }
    }

    /// <summary>
    /// Defines the alert type of incompatible zombie.
    /// </summary>
    private enum eAlertType
    {
        Store,
        TryOut,
    }
}
