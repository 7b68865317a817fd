/*
 * Holds one equipment item's data as a Unity asset: identity and display names, requirements and
 * rewards, two currency costs, upgrade, battle-use and passive collections, and an animation class
 * picked from the zombie type.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scriptable object containing Equipment data.
/// </summary>
public class EquipmentSO : ScriptableObject
{
	//member objects-----------------------
	public string m_key;
	public eEntityType m_entityType;
	public string m_name;
	public string m_meshName;
	public string m_textureName;
	public string m_iconName;
	public string m_zombieKey;
	public GalneLin.eZombieType m_zombieType;
	public int m_baseValue;
	public int m_wranglerLevelReq;
	public int m_xp;
	public int m_equipmentLevel;
	public int m_offerPercent;
	public string m_AnimationClassStrID;

	/// <summary>
	/// Both costs start at (-100, -100) until other values are assigned.
	/// </summary>
	public FakeCurrency m_cost = new FakeCurrency(-100, -100);
	public FakeCurrency m_directCost = new FakeCurrency(-100, -100);
	public UpgradeDic m_upgradeCollection = new UpgradeDic();
	public BattleUseDic m_battleUseCollection = new BattleUseDic();
	public List<PassiveData> m_passives = new List<PassiveData>();

	void Start()
	{

	}

	void Update()
	{

	}

    //=========================================================================================
    public void AddAnimationClass()
    { 
        // A BRUTE gets "hammer", a MAULER "cutter" and a STALKER "axe"; any other zombie type
        // leaves m_AnimationClassStrID unchanged.
        switch(m_zombieType)
        {
            case GalneLin.eZombieType.BRUTE:
                m_AnimationClassStrID = "hammer";
                break;
            case GalneLin.eZombieType.MAULER:
                m_AnimationClassStrID = "cutter";
                break;
            case GalneLin.eZombieType.STALKER:
                m_AnimationClassStrID = "axe";
                break;
        }
    }

}
