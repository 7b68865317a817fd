/*
 * Tracks one fight's lock, finish, rip-off, sunshine, attempt, win and objective state, along with
 * its win and lose rewards. LoadSavedData restores this state and SaveFightStats writes it, each
 * through a fresh FightModeDataManager that stores every value under the parent and fight keys.
 * LoadObjectives must run before LoadSavedData so that saved objective stars have entries to fill.
 * Star totals combine the win reward with the objective dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using CodeStage.AntiCheat.ObscuredTypes;
using GalneLin;


[Serializable]
public class FightMode : FightModeBase
{

    #region Attributes


    #endregion


    #region Initialization

    public FightMode(GameModeBase a_parentMode)
    {
        // Both rewards start from identical constructor values, and the fight starts locked until
        // LoadSavedData replaces the flag with the stored one.
        m_RewardOnWin = new Reward(-10, -10, 0, 0);
        m_RewardOnLose = new Reward(-10, -10, 0, 0);
        m_parentMode = a_parentMode;
        m_isLocked = true;
    }
    #endregion

    #region Virtual_Function_Implementations

    public override eZombieType ZombieClass
    {
        get { return m_zombieClass; }
        set { m_zombieClass = value; }
    }

    public override int TotalStars
    {
        get { return GetTotalStars(); }
    }

    ~FightMode()
    {
        m_RewardOnWin = null;
        m_RewardOnLose = null;
    }

    public override void Initialize(ref MyDelegates.DelegateVoid a_del)
    {

    }

    public void LoadSavedData()
    {
        FightModeDataManager l_dataMngr = new FightModeDataManager(this);
        m_isFinished = l_dataMngr.GetFinishedStatus();
        m_canBeUnLocked = l_dataMngr.GetCanBeUnlockedStatus();
        m_isRipOffDone = l_dataMngr.GetRipOffStatus();
        m_ripOffCount = l_dataMngr.GetRipOffCount();
        m_isLocked = l_dataMngr.GetLockStatus();
        m_isSunShineCollected = l_dataMngr.GetSunShineStatus();
        m_FightAttempts = l_dataMngr.GetAttemptStatus();
        m_FightWins = l_dataMngr.GetWinStatus();
        // Fills values only for objective keys already in the collection, so LoadObjectives must
        // have run first.
        l_dataMngr.GetObjectiveStatus();
    }

    private int GetTotalStars()
    {
        // Counts one star per objective plus the win reward. For example, a win reward of 3 with
        // two objectives gives 5.
        return (m_RewardOnWin.StarReward + m_objCollection.Count);
    }

    public int GetStarsWon()
    {
        // Win stars count only once the fight is finished, and objective stars are summed from
        // their stored values. For example, a finished fight with win reward 3 and objectives
        // {a:1, b:0} gives 4.
        int l_objStarEarned = 0;
        int l_winStarEarned = 0;
        if (m_isFinished)
            l_winStarEarned = m_RewardOnWin.StarReward;

        foreach (KeyValuePair<string, int> l_pair in m_objCollection)
            l_objStarEarned += l_pair.Value;
        return (l_winStarEarned + l_objStarEarned);
    }

    public void LoadObjectives()
    {
        // Splits the comma list and trims each entry, skipping blanks, so " a, b,,c" yields keys
        // a, b and c, each at 0. Split returns at least one element, so the dictionary exists even
        // for an empty list. A repeated key makes Dictionary.Add throw, as does a second call on
        // the same instance.
        string[] l_keys = m_objectiveKeys.Trim().Split(',');
        for (int i = 0; i < l_keys.Length; i++)
        {
            if (m_objCollection == null)
                m_objCollection = new Dictionary<string, int>();

            if ((l_keys[i]).Trim().Length == 0)
                continue;

            m_objCollection.Add((l_keys[i]).Trim(), 0);
        }
    }

    public override void LoadOpponentDefinition()
    {
        base.LoadOpponentDefinition();
    }


    public override void LoadOpponentConfiguration()
    {
        base.LoadOpponentConfiguration();
    }

    public override void SaveFightStats()
    {
        FightModeDataManager l_dataManager = new FightModeDataManager(this);
        l_dataManager.SaveAttemptStatus();
        l_dataManager.SaveFinishedStatus();
        l_dataManager.SaveRipOffStatus();
        l_dataManager.SaveRipOffCount();
        l_dataManager.SaveWinCountStatus();
        l_dataManager.SaveObjectiveStatus();
        l_dataManager.SaveLockStatus();
        l_dataManager.SaveSunShineStatus();
        l_dataManager.SaveCanBeUnlockedStatus();
    }

    public override void SaveSpecificObjectiveStars(string a_ObjKey, int a_StarsEarned)
    {
        base.SaveSpecificObjectiveStars(a_ObjKey, a_StarsEarned);
        FightModeDataManager l_dataManager = new FightModeDataManager(this);
        l_dataManager.SaveObjectiveStatus(a_ObjKey, a_StarsEarned);
    }

    public override void MamageFightEndStats()
    {
        base.MamageFightEndStats();
    }

    public override void ManageFightWinStats()
    {
        base.ManageFightWinStats();
    }

    public override int GetStarsCollected()
    {
        return GetStarsWon();
    }

    public override void OnFightSelected()
    {
        LoadOpponentConfiguration();
        AnalyticsEventHandler.MainMenu("Fight");
    }
    public void CheckCanBeUnlockedStatusForBoss()
    {
        int l_starCount = GameManager.Instance.PlayerProfile.StarsCollected;
        float l_SunShine = (float)GameManager.Instance.PlayerProfile.SunShine.Collected;
        // Requires ParentMode to be a LeagueMode and its previous fight to be a FightMode, or the
        // casts throw.
        FightMode l_fight = (FightMode)((LeagueMode)ParentMode).GetPrevFight();

        // Only ever sets the flag. For example, an unlocked previous fight, 50 sunshine against 40
        // required and 12 stars against 10 sets it; a failed check leaves it unchanged.
        if ((!l_fight.IsLocked) && (l_SunShine >= m_reqSunShine) && (l_starCount >= m_starsToUnlock))
        {
            this.m_canBeUnLocked = true;
        }
    }



    #endregion

    #region Public_Functions

    #endregion
}
