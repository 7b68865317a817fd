/*
 * Lab list entry for one zombie. It extends LabItemStructure with a level label, a melee pack
 * label and info and disable backgrounds, and it exposes the inherited upgrade and battle-use bars
 * by fixed index. SetItem applies the base store-state setup and glow colour first. Then, for
 * owned or equipped zombies with no filled brain power slots, it hides the equip button, shows the
 * no-energy label and recolours the glow.
 */
using UnityEngine;
using GalneLin;

public class LabZombieItemStructure : LabItemStructure
{
	private enum eUpgradeBar
	{
		Health,
		Damage,
		Special
	}

	[SerializeField]
	private UILabel m_zombieLevel;

	[SerializeField]
	private GameObject m_zombieLevelRoot;

	[SerializeField]
	private GameObject m_meleePackLabel;

	[SerializeField]
	private UISprite m_infoBg;

	[SerializeField]
	private GameObject m_disableBg;

	private string m_meleePackKey;

	private AbstractZombieConfig m_config;

	public UpgradeBarStructure HealthBar
	{
		get
		{
			// The health, damage and special bars sit at indices 0, 1 and 2 of the inherited
			// m_upgradeBar array, the same order as eUpgradeBar.
			return m_upgradeBar[0];
		}
	}

	public UpgradeBarStructure DamageBar
	{
		get
		{
			return m_upgradeBar[1];
		}
	}

	public UpgradeBarStructure SpecialBar
	{
		get
		{
			return m_upgradeBar[2];
		}
	}

	public BattleUseStructure BattleUse
	{
		get
		{
			return m_battleUseBar[0];
		}
	}

	public string MeleePackKey
	{
		get
		{
			return m_meleePackKey;
		}
		set
		{
			m_meleePackKey = value;
		}
	}

	public bool SetMeleePaackActive
	{
		set
		{
			m_meleePackLabel.SetActive(value);
		}
	}

	public AbstractZombieConfig Config
	{
		get
		{
			return m_config;
		}
		set
		{
			m_config = value;
		}
	}

	public Color32 SetInfoBgColor
	{
		set
		{
			m_infoBg.color = value;
		}
	}

	public Color32 MellePackGlowColor
	{
		set
		{
			GlowBg.color = value;
		}
	}

	public string ZombieLevel
	{
		set
		{
			m_zombieLevel.text = value;
		}
	}

	public bool DisabledBg
	{
		set
		{
			m_disableBg.SetActive(value);
		}
	}

	public void SetItem(eStoreItemState a_storeItemState, LabManagerController a_labController)
	{
		SetItem(a_storeItemState);
		SetBgGlowColor(a_labController, a_storeItemState);
		// The no-energy branch overrides the glow colour that SetBgGlowColor just set, so it has
		// to stay after that call.
		if (a_storeItemState == eStoreItemState.Equiped || a_storeItemState == eStoreItemState.OwnedCompatible || a_storeItemState == eStoreItemState.OwnedNonCompatible)
		{
			if (m_config.MyZombie.BrainPowerFilledSlots <= 0)
			{
				m_equipBtn.SetActive(false);
				m_labNoEnergy.gameObject.SetActive(true);
				GlowBg.color = a_labController.NoEnergyColor;
			}
			else
			{
				m_labNoEnergy.gameObject.SetActive(false);
			}
		}
	}
}
