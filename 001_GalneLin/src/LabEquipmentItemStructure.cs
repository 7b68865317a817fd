/*
 * A lab list entry for one piece of equipment. It adds to LabItemStructure a level label, a
 * disabled overlay, an armor zombie-name label and an unequip mode for the equip button. SetItem
 * applies the base state and glow color, then gives owned or equipped items with no battle slots
 * left a no-energy look.
 */
using UnityEngine;

public class LabEquipmentItemStructure : LabItemStructure
{
    [SerializeField]
    private GameObject m_disableBg = null;
    [SerializeField]
	private UILabel		m_equipLvl	= null;
    [SerializeField]
    private UILabel m_zombieNameForArmor = null;

    private Equipment		m_equipment	= null;

	#region properties
	public Equipment Equipment {
		get { return m_equipment; }
		set { m_equipment = value; }
	}

	public bool DisabledBg {
		set { m_disableBg.SetActive (value); }
	}

	public string LVL {
		set { m_equipLvl.text = value; }
	}

	public bool SetInfoVisibility {
		set { m_equipLvl.gameObject.SetActive(value); }
	}

    /// <summary>
    /// Passing null (the default) hides the label; otherwise the zombie's Name is used as the
    /// localization key.
    /// </summary>
    public void SetZombieName(GalneLin.Zombie a_zombie = null)
    {
        if(a_zombie != null)
        {
            m_zombieNameForArmor.gameObject.SetActive(true);
            m_zombieNameForArmor.text = I2.Loc.ScriptLocalization.Get(a_zombie.Name);
        }
        else
        {
            m_zombieNameForArmor.gameObject.SetActive(false);
        }
    }

    public void SetUnEquipBtn ()
    {
        m_equipBtn.SetActive(true);
        // The Localize term is switched too, when that component exists, so it names the unequip
        // key; the label text is then set directly in upper case.
        I2.Loc.Localize tmpLocalize = m_equipBtnLabel.GetComponent<I2.Loc.Localize>();
        if (tmpLocalize != null)
        {
            tmpLocalize.Term = "KEY_UNEQUIP";
        }
       m_equipBtnLabel.GetComponent< UILabel > ().text		= I2.Loc.ScriptLocalization.Get("KEY_UNEQUIP").ToUpper ();
	}

    public void SetItem(eStoreItemState a_storeItemState, LabManagerController a_labController) {
		SetItem(a_storeItemState);		
		SetBgGlowColor(a_labController, a_storeItemState);

        if ((a_storeItemState == eStoreItemState.Equiped) || (a_storeItemState == eStoreItemState.OwnedCompatible) || (a_storeItemState == eStoreItemState.OwnedNonCompatible))
        {
            // Zero or fewer BattleSlots hides the equip button, shows the no-energy label, and
            // tints the glow and border with NoEnergyColor, overriding the color SetBgGlowColor
            // set.
            if (m_equipment.BattleSlots <= 0) {
                m_equipBtn.SetActive	(false);
                m_labNoEnergy.gameObject.SetActive	(true);

                GlowBg.color = a_labController.NoEnergyColor;
                m_border.color			= a_labController.NoEnergyColor;
            } else {
                m_labNoEnergy.gameObject.SetActive(false);
            }

        }

    }
	#endregion properties
}
