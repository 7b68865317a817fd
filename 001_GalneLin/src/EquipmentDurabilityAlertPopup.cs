using UnityEngine;
using I2.Loc;

/// <summary>
/// This class handles the functionality of the equipment durability alert popup.
/// </summary>
public class EquipmentDurabilityAlertPopup : RG.POPUP.PopUp
{
    /// <summary>
    /// Reference to the sprite of the alert icon.
    /// </summary>
    [SerializeField]
    private UISprite m_sprite;

    /// <summary>
    /// Reference to the alert popup message.
    /// </summary>
    [SerializeField]
    private UILabel m_popupMsg;

    /// <summary>
    /// The Weapon Durability alert popup key.
    /// </summary>
    private string m_keyWeaponAlert = "KEY_WEAPON_REPAIR_NEEDED_MSG";

    /// <summary>
    /// The Armor Durability alert popup key.
    /// </summary>
    private string m_keyArmorAlert = "KEY_ARMOR_REPAIR_NEEDED_MSG";
	
    /// <summary>
    /// Invoked on the instance initialization is complete.
    /// </summary>
    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Invoked when the instance is destroyed.
    /// </summary>
    private void OnDestroy()
    {
    }

    /// <summary>
    /// Sets the popup.
    /// </summary>
    /// <param name="a_tab">A store tab.</param>
    public void SetPopup(eStoreTab a_tab)
    {
        // Any tab other than Weapons or Armors leaves the sprite and message as they were in the
        // prefab.
        if (a_tab == eStoreTab.Weapons)
        {
            // The sprite name must exist in the atlas used by m_sprite.
            m_sprite.spriteName = "icon_weapon";
            // Text is localized each call, so it follows the current language at the time the
            // popup is set.
            m_popupMsg.text = ScriptLocalization.Get(m_keyWeaponAlert);
        }
        else if (a_tab == eStoreTab.Armors)
        {
            m_sprite.spriteName = "icon_armor";
            m_popupMsg.text = ScriptLocalization.Get(m_keyArmorAlert);
        }        
    }
}
