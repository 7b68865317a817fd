using System;
using System.Collections.Generic;
using GalneLin;

/// <summary>
/// One fight of a game mode (a league's story, grind or wrangler fight): what the data file says
/// about it (arena, time, opponent, rewards, bonuses, objectives) and the player's progress in it
/// (locked, finished, attempts, wins, rip-offs, sunshine, objective stars). Subclasses decide where
/// the progress is saved. Stars are never saved as such: they follow from the finished flag and the
/// objective stars.
/// </summary>
[Serializable]
public abstract class FightModeBase
{
    #region Attributes

    protected Reward m_RewardOnWin;
    protected Reward m_RewardOnLose;
    protected GameModeBase m_parentMode;

    protected bool m_isLocked;
    protected bool m_isFinished;
    protected bool m_canBeUnLocked;
    protected bool m_isRipOffDone;
    protected bool m_isSunShineCollected;
    protected int m_ripOffCount;
    protected int m_FightAttempts;
    protected int m_FightWins;

    protected int m_starsToUnlock;
    protected float m_reqSunShine;
    protected eZombieType m_zombieClass;
    protected eFightType m_fightType;

    /// <summary>
    /// Objective key to the stars won for it (0 until it is first completed).
    /// </summary>
    protected Dictionary<string, int> m_objCollection;
    protected string m_objectiveKeys;

    private string m_key;
    private int m_index;
    private string m_name;
    private string m_icon;
    private string m_descriptionText;
    private string m_npcKey;
    private eScene m_arenaID;
    private int m_reqWranglerLevel;
    private int m_previousFight;
    private float m_totalTime;
    private string m_zombieId;
    private eFightEquipmentPermission m_knucklesOnly;
    private eFightEquipmentPermission m_armorOnly;
    private float m_venomDrainRate;
    private int m_zombieBattleUse;
    private int m_weaponBattleUse;
    private int m_armorBattleUse;
    private string m_opponentKey;
    private bool m_isTryOutEnable;
    private string m_fightUnlockKey = "NULL";

    private int m_sunshineBonus;
    private int m_ripBonus;
    private int m_mediumComboBonus;
    private int m_classComboBonus;
    private int m_shortCinematicBonus;
    private int m_projectileBonus;
    private int m_cinematicBiteBonus;
    private int m_knockDownBonus;
    private int m_boostBonus;
    private int m_weaponBonus;
    private int m_armorBonus;
    private int m_timeBonus;

    private bool m_hasWonThisAttempt;
    private bool m_collectSunShineThisAttempt;

    private OppZombieConfigDefinition m_oppZombieConfigDefinition;
    private OpponentZombieConfig m_oppZombieConfig;

    #endregion

    #region Abstract_And_Virtual

    public abstract eZombieType ZombieClass { get; set; }

    /// <summary>
    /// The most stars the fight can give.
    /// </summary>
    public abstract int TotalStars { get; }

    /// <summary>
    /// Key of the fight whose win opens this one; only grind fights have one ("NULL" otherwise).
    /// </summary>
    public virtual string FightUnlockKey
    {
        get { return m_fightUnlockKey; }
        set { m_fightUnlockKey = value; }
    }

    public abstract void Initialize(ref MyDelegates.DelegateVoid a_del);

    public abstract int GetStarsCollected();

    public abstract void SaveFightStats();

    public abstract void OnFightSelected();

    /// <summary>
    /// Finds the opponent named by OpponentKey; unknown keys leave the definition null.
    /// </summary>
    public virtual void LoadOpponentDefinition()
    {
        m_oppZombieConfigDefinition = GameManager.Instance.OpponentMgr.GetOpponentInfo(m_opponentKey);
    }

    /// <summary>
    /// Builds the opponent's zombie, weapon and armour afresh from the definition.
    /// </summary>
    public virtual void LoadOpponentConfiguration()
    {
        m_oppZombieConfig = new OpponentZombieConfig(m_oppZombieConfigDefinition);
    }

    /// <summary>
    /// Records the stars of one objective in memory; subclasses also write them to storage.
    /// </summary>
    public virtual void SaveSpecificObjectiveStars(string a_ObjKey, int a_StarsEarned)
    {
        m_objCollection[a_ObjKey] = a_StarsEarned;
    }

    /// <summary>
    /// Every finished attempt, won or lost, counts as one attempt.
    /// </summary>
    public virtual void MamageFightEndStats()
    {
        m_FightAttempts++;
    }

    /// <summary>
    /// A won attempt: the fight is finished and counts one more win. When sunshine was collected
    /// this attempt (during the rip-off), the rip-off is counted and, the first time, the fight's
    /// sunshine bonus goes to the player. The caller marks the next fight as unlockable and saves
    /// this fight's progress; the league screen opens what has become unlockable.
    /// </summary>
    public virtual void ManageFightWinStats()
    {
        m_isFinished = true;
        m_FightWins++;
        m_hasWonThisAttempt = true;

        if (m_collectSunShineThisAttempt)
        {
            m_isRipOffDone = true;
            m_ripOffCount++;
            if (!m_isSunShineCollected && m_sunshineBonus > 0)
            {
                m_isSunShineCollected = true;
                GameManager.Instance.PlayerProfile.SunShine.Collected += m_sunshineBonus;
            }
        }
    }

    #endregion

    #region Properties

    public string Key
    {
        get { return m_key; }
        set { m_key = value; }
    }

    /// <summary>
    /// Position in the parent mode's list the fight belongs to (story, grind or wrangler).
    /// </summary>
    public int Index
    {
        get { return m_index; }
        set { m_index = value; }
    }

    public GameModeBase ParentMode
    {
        get { return m_parentMode; }
    }

    public string Name
    {
        get { return m_name; }
        set { m_name = value; }
    }

    public string Icon
    {
        get { return m_icon; }
        set { m_icon = value; }
    }

    public string DescriptionText
    {
        get { return m_descriptionText; }
        set { m_descriptionText = value; }
    }

    public string NPCKey
    {
        get { return m_npcKey; }
        set { m_npcKey = value; }
    }

    public eFightType FightType
    {
        get { return m_fightType; }
        set { m_fightType = value; }
    }

    public eScene ArenaID
    {
        get { return m_arenaID; }
        set { m_arenaID = value; }
    }

    public int StarsToUnlock
    {
        get { return m_starsToUnlock; }
        set { m_starsToUnlock = value; }
    }

    public int ReqWranglerLevel
    {
        get { return m_reqWranglerLevel; }
        set { m_reqWranglerLevel = value; }
    }

    public float ReqSunShine
    {
        get { return m_reqSunShine; }
        set { m_reqSunShine = value; }
    }

    public int PreviousFight
    {
        get { return m_previousFight; }
        set { m_previousFight = value; }
    }

    /// <summary>
    /// Length of the fight in seconds.
    /// </summary>
    public float TotalTime
    {
        get { return m_totalTime; }
        set { m_totalTime = value; }
    }

    public string ZombieId
    {
        get { return m_zombieId; }
        set { m_zombieId = value; }
    }

    public eFightEquipmentPermission KnucklesOnly
    {
        get { return m_knucklesOnly; }
        set { m_knucklesOnly = value; }
    }

    public eFightEquipmentPermission ArmorOnly
    {
        get { return m_armorOnly; }
        set { m_armorOnly = value; }
    }

    public float VenomDrainRate
    {
        get { return m_venomDrainRate; }
        set { m_venomDrainRate = value; }
    }

    public int ZombieBattleUse
    {
        get { return m_zombieBattleUse; }
        set { m_zombieBattleUse = value; }
    }

    public int WeaponBattleUse
    {
        get { return m_weaponBattleUse; }
        set { m_weaponBattleUse = value; }
    }

    public int ArmorBattleUse
    {
        get { return m_armorBattleUse; }
        set { m_armorBattleUse = value; }
    }

    public string OpponentKey
    {
        get { return m_opponentKey; }
        set { m_opponentKey = value; }
    }

    public string ObjectiveKeys
    {
        get { return m_objectiveKeys; }
        set { m_objectiveKeys = value; }
    }

    public Dictionary<string, int> ObjCollection
    {
        get { return m_objCollection; }
        set { m_objCollection = value; }
    }

    public bool IsTryOutEnable
    {
        get { return m_isTryOutEnable; }
        set { m_isTryOutEnable = value; }
    }

    public Reward RewardOnWin
    {
        get { return m_RewardOnWin; }
    }

    public Reward RewardOnLose
    {
        get { return m_RewardOnLose; }
    }

    /// <summary>
    /// Sunshine the fight gives the first time it is collected.
    /// </summary>
    public int SunshineBonus
    {
        get { return m_sunshineBonus; }
        set { m_sunshineBonus = value; }
    }

    public int RipBonus
    {
        get { return m_ripBonus; }
        set { m_ripBonus = value; }
    }

    public int MediumComboBonus
    {
        get { return m_mediumComboBonus; }
        set { m_mediumComboBonus = value; }
    }

    public int ClassComboBonus
    {
        get { return m_classComboBonus; }
        set { m_classComboBonus = value; }
    }

    public int ShortCinematicBonus
    {
        get { return m_shortCinematicBonus; }
        set { m_shortCinematicBonus = value; }
    }

    public int ProjectileBonus
    {
        get { return m_projectileBonus; }
        set { m_projectileBonus = value; }
    }

    public int CinematicBiteBonus
    {
        get { return m_cinematicBiteBonus; }
        set { m_cinematicBiteBonus = value; }
    }

    public int KnockDownBonus
    {
        get { return m_knockDownBonus; }
        set { m_knockDownBonus = value; }
    }

    public int BoostBonus
    {
        get { return m_boostBonus; }
        set { m_boostBonus = value; }
    }

    public int WeaponBonus
    {
        get { return m_weaponBonus; }
        set { m_weaponBonus = value; }
    }

    public int ArmorBonus
    {
        get { return m_armorBonus; }
        set { m_armorBonus = value; }
    }

    public int TimeBonus
    {
        get { return m_timeBonus; }
        set { m_timeBonus = value; }
    }

    public bool IsLocked
    {
        get { return m_isLocked; }
        set { m_isLocked = value; }
    }

    public bool CanBeUnLocked
    {
        get { return m_canBeUnLocked; }
        set { m_canBeUnLocked = value; }
    }

    public bool IsFinished
    {
        get { return m_isFinished; }
        set { m_isFinished = value; }
    }

    public bool IsRipOffDone
    {
        get { return m_isRipOffDone; }
        set { m_isRipOffDone = value; }
    }

    public int RipOffCount
    {
        get { return m_ripOffCount; }
        set { m_ripOffCount = value; }
    }

    public bool IsSunShineCollected
    {
        get { return m_isSunShineCollected; }
        set { m_isSunShineCollected = value; }
    }

    public int FightAttempts
    {
        get { return m_FightAttempts; }
        set { m_FightAttempts = value; }
    }

    public int FightWins
    {
        get { return m_FightWins; }
        set { m_FightWins = value; }
    }

    public int StarsWon
    {
        get { return GetStarsCollected(); }
    }

    /// <summary>
    /// Cleared when an attempt starts; set when it is won.
    /// </summary>
    public bool HasWonThisAttempt
    {
        get { return m_hasWonThisAttempt; }
        set { m_hasWonThisAttempt = value; }
    }

    /// <summary>
    /// Cleared when an attempt starts; set when the player collects the sunshine in it.
    /// </summary>
    public bool CollectSunShineThisAttempt
    {
        get { return m_collectSunShineThisAttempt; }
        set { m_collectSunShineThisAttempt = value; }
    }

    public OppZombieConfigDefinition OppZombieConfigDefinition
    {
        get { return m_oppZombieConfigDefinition; }
    }

    /// <summary>
    /// The opponent as last built by LoadOpponentConfiguration; built on first use otherwise.
    /// </summary>
    public OpponentZombieConfig OppZombieConfig
    {
        get
        {
            if (m_oppZombieConfig == null)
            {
                LoadOpponentConfiguration();
            }
            return m_oppZombieConfig;
        }
    }

    #endregion
}
