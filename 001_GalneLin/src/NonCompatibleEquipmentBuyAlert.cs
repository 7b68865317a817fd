/*
 * Warns the player before buying lab equipment that is not compatible. SetPopup takes the stats
 * screen controller. Armors get the armor heading, and every other tab gets the weapon heading.
 * The message depends on whether a purchased zombie matches the selected equipment: armor is
 * matched by zombie key, weapons by zombie type. Buy runs the optional callback and closes; cancel
 * only closes.
 */
using UnityEngine;
using RG.POPUP;

public class NonCompatibleEquipmentBuyAlert : PopUp
{

    [SerializeField]
    private UILabel m_labHeading;

    [SerializeField]
    private UILabel m_popupMsg;

    [SerializeField]
    private LabEquipmentStatsScreenController m_statsController;

    /// <summary>
    /// The next six fields hold localization keys, one pair per equipment kind, plus the two
    /// headings.
    /// </summary>
    private string m_keyOwnedNonCompatibleWeaponAlert = "KEY_OWN_NONCOMPATIBLE_WEAPON_ALERT";
    private string m_keyNonCompatibleWeaponAlert = "KEY_NONPURCHASED_NONCOMPATIBLE_WEAPON_ALERT";

    private string m_keyOwnedNonCompatibleArmorAlert = "KEY_OWN_NONCOMPATIBLE_ARMOR_ALERT";
    private string m_keyNonCompatibleArmorAlert = "KEY_NONPURCHASED_NONCOMPATIBLE_ARMOR_ALERT";

    private string m_keyWeaponHeading = "KEY_NONCOMPATIBLE_WEAPON_BUY_HEADING";
    private string m_keyArmorHeading = "KEY_NONCOMPATIBLE_ARMOR_BUY_HEADING";

    /// <summary>
    /// Optional action run by OnBuyClicked before the popup closes; null just closes.
    /// </summary>
    public MyDelegates.DelegateVoid CallBackOnBuy { get; set; }

    public override void Start()
    {
        base.Start();
    }

    void Update()
    {

    }

    /// <summary>
    /// Replaces the inspector-assigned controller; heading and message stay unset until this runs.
    /// </summary>
    public void SetPopup(LabEquipmentStatsScreenController a_statsController)
    {
        m_statsController = a_statsController;

        SetHeading();
        SetMessage();
    }

    private void SetHeading()
    {
        if (m_statsController.Type == eStoreTab.Armors)
        {
            m_labHeading.text = I2.Loc.ScriptLocalization.Get(m_keyArmorHeading);
        }
        else
        {
            m_labHeading.text = I2.Loc.ScriptLocalization.Get(m_keyWeaponHeading);
        }
    }

    private void SetMessage()
    {
        // The first purchased zombie that matches wins, and the method returns at once. Armor
        // matches one specific zombie by key. A weapon matches any zombie of the same type.
        foreach (var l_zombie in m_statsController.LabController.LabManager.AllZombieConfigList)
        {
            if (m_statsController.Type == eStoreTab.Armors)
            {
                if (l_zombie.Value.MyZombie.Key == m_statsController.LabController.LabManager.SelectedEquipment.ZombieKey &&
                    l_zombie.Value.MyZombie.IsPurchased)
                {
                    SetPopupText(I2.Loc.ScriptLocalization.Get(m_keyOwnedNonCompatibleArmorAlert));
                    return;
                }

            }
            else
            {
                // Requiring the Weapons tab means a tab that is neither Armors nor Weapons never
                // matches and falls through to the weapon fallback message.
                if (m_statsController.Type == eStoreTab.Weapons &&
                    l_zombie.Value.MyZombie.Type == m_statsController.LabController.LabManager.SelectedEquipment.ZombieType &&
                    l_zombie.Value.MyZombie.IsPurchased)
                {
                    SetPopupText(I2.Loc.ScriptLocalization.Get(m_keyOwnedNonCompatibleWeaponAlert));
                    return;
                }
            }

        }


        // No purchased match was found. The fallback text fills its first placeholder with the
        // localized zombie name for armor or the localized class name for weapons.
        if (m_statsController.Type == eStoreTab.Armors)
        {
            string l_text = I2.Loc.ScriptLocalization.Get(m_keyNonCompatibleArmorAlert);
            l_text = string.Format(l_text, I2.Loc.ScriptLocalization.Get(m_statsController.LabController.LabManager.GetZombieConfig(m_statsController.LabController.LabManager.SelectedEquipment.ZombieKey).MyZombie.Name));

            SetPopupText(l_text);
        }
        else
        {
            string l_text = I2.Loc.ScriptLocalization.Get(m_keyNonCompatibleWeaponAlert);
            l_text = string.Format(l_text, I2.Loc.ScriptLocalization.Get(StringIdentifier.ZOMBIE_CLASS_KEY[(int)m_statsController.LabController.LabManager.SelectedEquipment.ZombieType]));

            SetPopupText(l_text);
        }
    }

    private void SetPopupText(string a_text)
    {
        m_popupMsg.text = a_text;
    }

    /// <summary>
    /// The callback runs before Close, so it still sees the popup open.
    /// </summary>
    public void OnBuyClicked()
    {
        if (CallBackOnBuy != null)
        {
            CallBackOnBuy();
        }

        Close();
    }

    public void OnCancelClicked()
    {
        Close();
    }
}
