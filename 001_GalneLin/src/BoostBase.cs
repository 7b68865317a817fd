/*
 * Holds one boost's descriptive data and match state, and passes equip, unequip, purchase and
 * consume actions to a BoostManager and the DataSaveUtility store. For the player, the owned count
 * is loaded from and written to saved data under the boost's string ID. For the AI, the count
 * starts at zero and this class never saves it. BoostMgr must be set before equipping,
 * unequipping, consuming or activating, and MyCharacterController must be set before
 * BoostActivated. Subclasses extend the virtual CheckBoostParams, BoostActivated, Update and
 * GetProbablityForUse.
 */
using UnityEngine;

[System.Serializable]
public class BoostBase
{
	private string 		    m_strBoostStringID = "NULL";
	private int			    m_iBoostCount = 0;
	private string 		    m_BoostIconName = "NULL";
	private string 		    m_TextKeyID = "NULL";
	private string 		    m_InfoKeyID = "NULL";
	private GalneLin.CurrencyHolder  m_Cost;
	private int             m_XP_On_Purchase = 0; 
	private float 		    m_probFactor = 0.5f;
	protected BoostManager  m_BoostMgr;
	private bool 		    m_bIsConsumed = false;
	protected bool          bIsActive;
	
	private CharacterController m_myCharacterController;
	private CharacterController m_oppCharacterController;

	public string BoostStringID
	{
		get { return m_strBoostStringID; }
	}

	public int BoostCount
	{
		get { return m_iBoostCount ; }
		set { m_iBoostCount = value; }
	}
	public GalneLin.CurrencyHolder  Cost
	{
		get { return m_Cost ; }
		set { m_Cost = value; }
	}

    public int XPOnPurchase
    {
        get { return m_XP_On_Purchase; }
        set { m_XP_On_Purchase = value; }
    }

    public BoostManager BoostMgr
	{
		get { return m_BoostMgr; }
		set { m_BoostMgr = value; }
	}

	public string BoostIconName
	{
		get { return m_BoostIconName ; }
		set { m_BoostIconName = value; }
	}

	public string TextKeyID
	{
		get { return m_TextKeyID ; }
		set { m_TextKeyID = value; }
	}

	public string InfoKeyID
	{
		get { return m_InfoKeyID ; }
		set { m_InfoKeyID = value; }
	}
	public float ProbFactor
	{
		get { return m_probFactor ; }
		set { m_probFactor = value; }
	}
	public bool BoostConsumed
	{
		get { return m_bIsConsumed ; }
		set { m_bIsConsumed = value; }
	}
	DataSaveUtility DataUtility
	{
		get { return DataSaveUtility.Instance; }
	}
    public bool IsBoostCurrentlyActive
    {
        get { return bIsActive; }
    }
	public CharacterController MyCharacterController
	{
		get { return m_myCharacterController;}
		set {m_myCharacterController = value;}
	}

	public CharacterController OppCharacterController
	{
		get { return m_oppCharacterController;}
		set {m_oppCharacterController = value;}
	}


	public BoostBase (string a_strBoostID)
	{
		m_strBoostStringID = a_strBoostID;
		m_Cost = new GalneLin.CurrencyHolder (-10, -10);
		BoostConsumed = false;
	}

	/// <summary>
	/// Copies the ID, count, text keys, icon, probability and manager. Cost, XPOnPurchase, both
	/// controllers and the active flag keep their defaults, and BoostConsumed restarts at false.
	/// </summary>
	public BoostBase(BoostBase _boostBase)
	{
		m_strBoostStringID = _boostBase.m_strBoostStringID;
		BoostCount = _boostBase.BoostCount;
		BoostIconName = _boostBase.BoostIconName;
		TextKeyID = _boostBase.TextKeyID;
		InfoKeyID = _boostBase.InfoKeyID;
		ProbFactor = _boostBase.ProbFactor;
		BoostMgr = _boostBase.BoostMgr;
		BoostConsumed = false;
	}
	~BoostBase()
	{
	}
	public void InitializePlayerBoost()
	{
		// Loads the owned count saved under BoostStringID, or 0 when nothing is stored yet.
		BoostCount = DataUtility.GetInt(BoostStringID,0);
	}

	public void PurchaseThisBoost()
	{
		BoostCount++;
		// Saves right after incrementing, so the stored count always matches the in-memory count.
		DataUtility.SetInt(BoostStringID,BoostCount);
	}

	public void EquipPlayerBoost()
	{
		EquipThisBoost();
		m_BoostMgr.SaveEquippedNormalBoost();
		m_BoostMgr.SaveEquippedSPBoost();
	}
	
	public void ConsumePlayerBoost()
	{
		// Decrements the count on the manager's instance for this ID, which can be a different
		// object from this one, then saves that instance's count.
		BoostMgr.GetBoostByStringID(BoostStringID).BoostCount--;
		DataUtility.SetInt(BoostStringID,BoostMgr.GetBoostByStringID(BoostStringID).BoostCount);
		BoostConsumed = true;
	}
	
	public void UnEquipPlayerBoost()
	{
		UnequipThisBoost();
		m_BoostMgr.SaveEquippedNormalBoost();
		m_BoostMgr.SaveEquippedSPBoost();
	}

	public void InitializeAIBoost()
	{
		BoostCount = 0;
	}
	
	public void ComsumeAIBoost()
	{
		BoostMgr.GetBoostByStringID(BoostStringID).BoostCount--;
		BoostConsumed = true;
	}

	public void EquipThisBoost()
	{
		// An ID of "NULL" is the constructor default, so such a boost is never passed to the
		// manager.
		if (m_strBoostStringID == "NULL")
		{
			return;
		}
		m_BoostMgr.SetSelectedBoostByBoostID(BoostStringID)	;
	}

	public void UnequipThisBoost()
	{
		if (m_strBoostStringID == "NULL")
		{
			return;
		}
		m_BoostMgr.UnEquipBoostByBoostID(BoostStringID);
		// The event monitor is optional and is only told when the manager has one.
		if(m_BoostMgr.InGameEventMgr != null)
		{
			m_BoostMgr.InGameEventMgr.MonitorMyBoostDeactivated(this);
		}
	}
	
	public 	virtual void CheckBoostParams()
	{
		if(Debug.isDebugBuild)
		{
			Debug.Log(BoostStringID + "|" + BoostIconName);
		}
	}
	
	public virtual void BoostActivated()
	{
		bIsActive = true;
		if(m_BoostMgr.InGameEventMgr != null)
		{
			m_BoostMgr.InGameEventMgr.MonitorMyBoostActivated(this);
		}
		// Player1 spends from saved stock. Player2 only lowers the manager's count without saving.
		// Any other player type consumes nothing, though the boost is still marked active.
		if(MyCharacterController.MyPlayerType == Custom.UFE.Player.Player1)
		{
			ConsumePlayerBoost();
		}
		else if (MyCharacterController.MyPlayerType == Custom.UFE.Player.Player2)
		{
			ComsumeAIBoost();
		}
	}

	public 	virtual void Update (){}

	/// <summary>
	/// The base returns 0, so a boost without an override reports zero probability of use.
	/// </summary>
	public 	virtual float  GetProbablityForUse (LevelController _lvlController)
	{
		return 0.0f;
	}
}
