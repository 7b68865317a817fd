/*
 * Holds one secondary objective's configuration and per-attempt state, and defines the hooks that
 * category subclasses override. Parameters set through properties include thresholds, zombie,
 * weapon and armor filters, the fight-end condition and rewards. The achieved and first-time flags
 * are reset by InitializeCounts for each attempt and set by the check methods. When a subclass
 * marks its condition achieved, CheckForFirstTimeObjectiveCompletion asks the shared
 * SecondaryObjectivesManager whether this objective's ID was collected before. The filter checks
 * read the player-one controller's zombie configuration, and SecObjMgr must be assigned before any
 * check runs.
 */
using System;
using UnityEngine;
using Custom.UFE;

public class SecondaryObjective
{
	//member variables
	private string m_strSecondaryObjID = "NULL";
    /// <summary>
    /// Set by the constructor; subclasses covering several categories switch on it to pick which
    /// counter decides the objective.
    /// </summary>
    protected eSecondaryObjectiveCategoryID m_eSecObjectiveCatID = eSecondaryObjectiveCategoryID.MAX;

    //member parameters
    private float m_FloatParam = -1.0f;
    /// <summary>
    /// Threshold for the count-based categories, met when a count is greater than or equal to it.
    /// </summary>
    private int m_IntegerParam = -1;
    private eAnimationMovesState m_AnimMoveParam = eAnimationMovesState.LAST;
    private GalneLin.eZombieType m_eZombieClassParam = GalneLin.eZombieType.MAX;
    private string m_strZombieID = "NULL";
    /// <summary>
    /// Weapon filter: "NULL" skips it, "ANY" needs some weapon equipped, and any other text must
    /// equal the equipped weapon's Key.
    /// </summary>
    private string m_WeaponStrID = "NULL";
    private string m_strWpUpgradeID = "NULL";
    /// <summary>
    /// Armor filter, following the same "NULL" and "ANY" rules as the weapon filter.
    /// </summary>
    private string m_ArmorStrID = "NULL";
    private string m_strArmorUpgradeID = "NULL";
    private string m_strTextKeyID = "NULL";

    /// <summary>
    /// NO_CONDITION lets the event-driven subclasses check and request a reward the moment the
    /// condition is met; with any other value they only count and do not check themselves.
    /// </summary>
    private eSecObjFightEndCondition m_eSecObjFightEndCondition;

    //member objects
    private Reward m_SecObjRewardAvailable;
    protected Reward m_SecObjRewardEarned;
	
	//member flag variables
	protected bool m_bIsConditionAchievedThisAttempt = false;
    /// <summary>
    /// Set by CheckForFirstTimeObjectiveCompletion or its setter and cleared by InitializeCounts;
    /// true means this attempt achieved an objective whose stored collection count was zero.
    /// </summary>
    protected bool m_bIsFirstTimeAchievedThisAttempt = false;
    /// <summary>
    /// Cleared by InitializeCounts; otherwise changed only through its property.
    /// </summary>
    protected bool m_bIsRewardAddedBeforeResultCalculation = false;
	
	//references to needed objects
	private SecondaryObjectivesManager m_SecObjMgr;
	
	//properties

    public string SecondaryObjStrID
    {
        get
        {
            return m_strSecondaryObjID;
        }
        set
        {
            m_strSecondaryObjID = value;
        }
    }

    public eSecondaryObjectiveCategoryID SecondaryObjCatID
    {
        get
        {
            return m_eSecObjectiveCatID;
        }
        set
        {
            m_eSecObjectiveCatID = value;
        }
	}

    public eSecObjFightEndCondition SecObjFightEndCondition
    {
        get
        {
            return m_eSecObjFightEndCondition;
        }
        set
        {
            m_eSecObjFightEndCondition = value;
        }
    }
	
	/// <summary>
	/// Threshold for the float categories, such as the percent-health and elapsed-time limits.
	/// </summary>
	public float FloatParam
    {
        get
        {
            return m_FloatParam;
        }
        set
        {
            m_FloatParam = value;
        }
    }
	
	public int IntParam
    {
        get
        {
            return m_IntegerParam;
        }
        set
        {
            m_IntegerParam = value;
        }
    }
	
	public eAnimationMovesState AnimMoveParam
    {
        get
        {
            return m_AnimMoveParam;
        }
        set
        {
            m_AnimMoveParam = value;
        }
    }
	
	public GalneLin.eZombieType ZombieClass
    {
        get
        {
            return m_eZombieClassParam;
        }
        set
        {
            m_eZombieClassParam = value;
        }
    }
	
	public string ZombieStrID
    {
        get
        {
            return m_strZombieID;
        }
        set
        {
            m_strZombieID = value;
        }
    }
	
	public string WeaponStrID
    {
        get
        {
            return m_WeaponStrID;
        }
        set
        {
            m_WeaponStrID = value;
        }
    }
	
	public string WpUpgradeID
    {
        get
        {
            return m_strWpUpgradeID;
        }
        set
        {
            m_strWpUpgradeID = value;
        }
    }
	
	public string ArmorStrID
    {
        get
        {
            return m_ArmorStrID;
        }
        set
        {
            m_ArmorStrID = value;
        }
    }
	
	public string ArmorUpgradeID
    {
        get
        {
            return m_strArmorUpgradeID;
        }
        set
        {
            m_strArmorUpgradeID = value;
        }
    }

    public string TextKeyID
    {
        get
        {
            return m_strTextKeyID;
        }
        set
        {
            m_strTextKeyID = value;
        }
    }

   
	public Reward SecObjRewardAvailable
    {
        get
        {
            return m_SecObjRewardAvailable;
        }
        set
        {
            m_SecObjRewardAvailable = value;
        }
    }
	
	public Reward SecObjRewardEarned
    {
        get
        {
            return m_SecObjRewardEarned;
        }
        set
        {
            m_SecObjRewardEarned = value;
        }
    }
	
	/// <summary>
	/// Read-only: only subclasses set this flag, and InitializeCounts clears it.
	/// </summary>
	public bool IsConditionAchievedThisAttempt
    {
        get
        {
            return m_bIsConditionAchievedThisAttempt;
        }
    }

    public bool IsFirstTimeAchievedThisAttempt
    {
        get
        {
            return m_bIsFirstTimeAchievedThisAttempt;
        }
        set
        {
            m_bIsFirstTimeAchievedThisAttempt = value;
        }
    }
	
	public bool IsRewardAddedBeforeResultCalculation
    {
        get
        {
            return m_bIsRewardAddedBeforeResultCalculation;
        }
        set
        {
            m_bIsRewardAddedBeforeResultCalculation = value;
        }
    }
	
	/// <summary>
	/// Shared manager that the subclasses and checks reach through for the event manager, fight
	/// mode and reward calculation; it must be set before callbacks are registered or any check
	/// runs.
	/// </summary>
	public SecondaryObjectivesManager SecObjMgr
    {
        get
        {
            return m_SecObjMgr;
        }
        set
        {
            m_SecObjMgr = value;
        }
    }

	/// <summary>
	/// Only the category is set here; the manager, parameters and rewards keep their field defaults
	/// until set through properties.
	/// </summary>
	public SecondaryObjective(eSecondaryObjectiveCategoryID _eSecObjCatID)
    {
		m_eSecObjectiveCatID = _eSecObjCatID;
    }
	
	~SecondaryObjective()
    {
		m_SecObjRewardAvailable = null;
		m_SecObjRewardEarned = null;
    }
	
	public virtual void InitializeCounts()
    {
		// Subclasses call this first and then zero their own counters, so each attempt starts
		// unachieved.
		m_bIsConditionAchievedThisAttempt = false;
        m_bIsFirstTimeAchievedThisAttempt = false;
		m_bIsRewardAddedBeforeResultCalculation = false;
	}
	
	/// <summary>
	/// No events by default; categories that only judge state at check time, such as fight wins,
	/// leave this empty.
	/// </summary>
	public virtual void RegisterCallBacks(bool _bRegister)
    {
	}
	
	/// <summary>
	/// By default the achieved flag is never set.
	/// </summary>
	public virtual void CheckForObjectiveConditionCompletion()
    {
	}
	
	public virtual void CheckForFirstTimeObjectiveCompletion()
    {
		// Only an achieved condition updates the first-time flag; otherwise the flag keeps
		// whatever value it already had.
		if (m_bIsConditionAchievedThisAttempt)
        {
            // The manager's collection count for this objective's ID decides the result: 0 sets
            // the flag, and any other value clears it.
            if (SecObjMgr.CurrentFightMode.ObjCollection[SecondaryObjStrID] == 0)
            {
                m_bIsFirstTimeAchievedThisAttempt = true;
            }
            else
            {
                m_bIsFirstTimeAchievedThisAttempt = false;
            }
		}
    }

    /// <summary>
    /// Both the class filter and the ID filter must pass; each passes when unset, so with both
    /// unset the result is true.
    /// </summary>
    public virtual bool CheckForAdditionalZombieConditions()
    {
        bool l_bAllConditionsMet = false;
        bool l_bZombieConditionMet = false;
        bool l_bZombieStrIDConditionMet = false;

        //zombie class check
        if (ZombieClass == GalneLin.eZombieType.MAX || ZombieClass == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyZombie.Type)
        {
            // The class filter passes when left at MAX or when it equals the zombie's Type; this
            // compares enum values, not their names as CheckOld does.
            l_bZombieConditionMet = true;
        }

        //zombie id check
        if (ZombieStrID == "NULL" || ZombieStrID == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyZombie.Key)
        {
            l_bZombieStrIDConditionMet = true;
        }

        if (l_bZombieConditionMet && l_bZombieStrIDConditionMet)
        {
            l_bAllConditionsMet = true;
        }

        return l_bAllConditionsMet;
    }

    /// <summary>
    /// Weapon and upgrade filters are judged separately and both must pass; a set upgrade filter
    /// with no weapon equipped fails even when the weapon filter is "NULL".
    /// </summary>
    public virtual bool CheckForAdditionalWeaponConditions()
    {
        bool l_bAllConditionsMet = false;
        bool l_bWeaponConditionMet = false;
        bool l_bWeaponUpgradeConditionMet = false;

        //weapon check
        if (WeaponStrID == "NULL")
        {
            l_bWeaponConditionMet = true;
        }
        else if (WeaponStrID == "ANY" && SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon != null)
        {
            // "ANY" matches whichever weapon is equipped, but fails when none is.
            l_bWeaponConditionMet = true;
        }
        else if (SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon != null && WeaponStrID == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.Key)
        {
            l_bWeaponConditionMet = true;
        }
        else
        {
            l_bWeaponConditionMet = false;
        }
        
        //weapon upgrade check
        if (WpUpgradeID == "NULL")
        {
            l_bWeaponUpgradeConditionMet = true;
        }
        else if (SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon != null && SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.CurrentUpgrade.LevelIndex - SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.BaseUpgradeIndex >= Utility.ParseStrToInt(WpUpgradeID.Replace("level_", string.Empty), 0))
        {
            // Reached when the upgrade count clears the filter: "level_2" becomes 2 once the
            // prefix is removed, and a weapon at LevelIndex 5 with BaseUpgradeIndex 3 has 5 − 3 =
            // 2 upgrades, which passes.
            l_bWeaponUpgradeConditionMet = true;
        }
        else
        {
            l_bWeaponUpgradeConditionMet = false;
        }

        if (l_bWeaponConditionMet && l_bWeaponUpgradeConditionMet)
        {
            l_bAllConditionsMet = true;
        }

        return l_bAllConditionsMet;
    }

    /// <summary>
    /// Mirrors the weapon check for the equipped armor, with the same "NULL", "ANY" and "level_"
    /// rules.
    /// </summary>
    public virtual bool CheckForAdditionalArmorConditions()
    {
        bool l_bAllConditionsMet = false;
        bool l_bArmorConditionMet = false;
        bool l_bArmorUpgradeConditionMet = false;

        //armor check
        if (ArmorStrID == "NULL")
        {
            l_bArmorConditionMet = true;
        }
        else if (ArmorStrID == "ANY" && SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyArmor != null)
        {
            l_bArmorConditionMet = true;
        }
        else if (SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyArmor != null && ArmorStrID == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyArmor.Key)
        {
            l_bArmorConditionMet = true;
        }
        else
        {
            l_bArmorConditionMet = false;
        }
        
        //armor upgrade check
        if (ArmorUpgradeID == "NULL")
        {
            l_bArmorUpgradeConditionMet = true;
        }
        else if (SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyArmor != null && SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyArmor.CurrentUpgrade.LevelIndex - SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyArmor.BaseUpgradeIndex >= Utility.ParseStrToInt(ArmorUpgradeID.Replace("level_", string.Empty), 0))
        {
            // Passes when the armor's LevelIndex minus its BaseUpgradeIndex is at least the number
            // after "level_", for example "level_1" with 4 − 3 = 1.
            l_bArmorUpgradeConditionMet = true;
        }
        else
        {
            l_bArmorUpgradeConditionMet = false;
        }

        if (l_bArmorConditionMet && l_bArmorUpgradeConditionMet)
        {
            l_bAllConditionsMet = true;
        }

        return l_bAllConditionsMet;
    }

    /// <summary>
    /// This accepts only the listed combinations of class, id, weapon and upgrade filters. Any
    /// other combination returns false. ZombieClass MAX means no class filter; a class filter is
    /// compared by its enum name as text.
    /// </summary>
    public virtual bool CheckOld()
    {
        bool l_bAllConditionsMet = false;

        // Branches run in order and the first match wins. Each branch combines the class filter or
        // the ID filter (never both), an optional weapon Key and an optional upgrade minimum. A
        // filter that sets both class and ID therefore always returns false here. Unlike the
        // weapon check, "ANY" has no special meaning and must equal the weapon Key.
        if (ZombieClass == GalneLin.eZombieType.MAX && ZombieStrID == "NULL" && WeaponStrID == "NULL" && WpUpgradeID == "NULL")
        {
            l_bAllConditionsMet = true;
        }
        else if (ZombieClass.ToString() == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyZombie.Type.ToString() && ZombieStrID == "NULL" && WeaponStrID == "NULL" && WpUpgradeID == "NULL")
        {
            l_bAllConditionsMet = true;
        }         
        else if (ZombieClass == GalneLin.eZombieType.MAX && ZombieStrID == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyZombie.Key && WeaponStrID == "NULL" && WpUpgradeID == "NULL")
        {
            l_bAllConditionsMet = true;
        }         
        else if (ZombieClass == GalneLin.eZombieType.MAX && ZombieStrID == "NULL" && WeaponStrID == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.Key && WpUpgradeID == "NULL")
        {
            l_bAllConditionsMet = true;
        }         
        else if (ZombieClass.ToString() == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyZombie.Type.ToString() && ZombieStrID == "NULL" && WeaponStrID == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.Key && WpUpgradeID == "NULL")
        {
            l_bAllConditionsMet = true;
        }         
        else if (ZombieClass == GalneLin.eZombieType.MAX && ZombieStrID == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyZombie.Key && WeaponStrID == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.Key && WpUpgradeID == "NULL")
        {
            l_bAllConditionsMet = true;
        }         
        else if (ZombieClass == GalneLin.eZombieType.MAX && ZombieStrID == "NULL" && WeaponStrID == "NULL" && SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.CurrentUpgrade.LevelIndex - SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.BaseUpgradeIndex >= Utility.ParseStrToInt(WpUpgradeID.Replace("level_", string.Empty), 0))
        {
            l_bAllConditionsMet = true;
        }
        else if (ZombieClass.ToString() == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyZombie.Type.ToString() && ZombieStrID == "NULL" && WeaponStrID == "NULL" && SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.CurrentUpgrade.LevelIndex - SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.BaseUpgradeIndex >= Utility.ParseStrToInt(WpUpgradeID.Replace("level_",string.Empty),0))
        {
            l_bAllConditionsMet = true;
        }             
        else if (ZombieClass == GalneLin.eZombieType.MAX && ZombieStrID == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyZombie.Key && WeaponStrID == "NULL" && SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.CurrentUpgrade.LevelIndex - SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.BaseUpgradeIndex >= Utility.ParseStrToInt(WpUpgradeID.Replace("level_", string.Empty), 0))
        {
            l_bAllConditionsMet = true;
        }         
        else if (ZombieClass == GalneLin.eZombieType.MAX && ZombieStrID == "NULL" && WeaponStrID == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.Key && SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.CurrentUpgrade.LevelIndex - SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.BaseUpgradeIndex >= Utility.ParseStrToInt(WpUpgradeID.Replace("level_", string.Empty), 0))
        {
            l_bAllConditionsMet = true;
        }         
        else if (ZombieClass.ToString() == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyZombie.Type.ToString() && ZombieStrID == "NULL" && WeaponStrID == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.Key && SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.CurrentUpgrade.LevelIndex - SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.BaseUpgradeIndex >= Utility.ParseStrToInt(WpUpgradeID.Replace("level_", string.Empty), 0))
        {
            l_bAllConditionsMet = true;
        }         
        else if (ZombieClass == GalneLin.eZombieType.MAX && ZombieStrID == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyZombie.Key && WeaponStrID == SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.Key && SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.CurrentUpgrade.LevelIndex - SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyWeapon.BaseUpgradeIndex >= Utility.ParseStrToInt(WpUpgradeID.Replace("level_", string.Empty), 0))
        {
            l_bAllConditionsMet = true;
        }

        return l_bAllConditionsMet;
    }
	
}
