using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scriptable object containing one zombie's catalogue data; ZombieInfoReader builds a
/// GalneLin.Zombie from it. Upgrade and battle-use entries are keyed by their level key.
/// </summary>
public class ZombieSO : ScriptableObject
{
	//member objects-----------------------
	public string m_key;
	public eEntityType m_entityType = eEntityType.TYPE_ZOMBIE;
	public string m_name;
	public string m_assetName;
	public GalneLin.eZombieType m_Type;
	public string m_MeshName;
	public string m_TextureName;
	public string m_IconName;
	public string m_zombieInfoKey;
	public int m_iBaseHealth;
	public int m_iBaseDamage;
	public int m_iWranglerLvlReq;
	public int m_XpGained;
	public float m_zombieSpeed;
	public int m_zombieLevel;
	public int m_tryOutCount;
	public int m_offerPercent;
	public bool m_isToUnlockOnDefeat;
	public string m_favWeaponKey;
	public string m_projectileMoveKey;
	public string m_ripMoveKey;
	public Color[] m_colorValues = new Color[0];

	/// <summary>
	/// Price once unlocked, and price while still locked.
	/// </summary>
	public FakeCurrency m_Cost = new FakeCurrency(0, 0);
	public FakeCurrency m_directCost = new FakeCurrency(0, 0);
	public UpgradeDic m_HealthUpgradesCollection = new UpgradeDic();
	public UpgradeDic m_DamageUpgradesCollection = new UpgradeDic();
	public BattleUseDic m_battleUseCollection = new BattleUseDic();
	public List<SpecialMoveData> m_specialList = new List<SpecialMoveData>();
	public List<BasicMove> m_lockedMoveList = new List<BasicMove>();
	public List<PassiveData> m_passiveList = new List<PassiveData>();
	public List<PassiveData> m_immuneList = new List<PassiveData>();
}
