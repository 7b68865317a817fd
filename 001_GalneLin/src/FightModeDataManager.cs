/*
 * Persists one FightMode's progress, storing each value under a key built from the parent mode's
 * key, the fight's key and a fixed suffix. Save methods read the fight's current properties and
 * write them. Get methods return stored values, except GetObjectiveStatus, which writes them
 * straight into the fight's ObjCollection. FightMode creates an instance for each load or save, so
 * nothing is cached between calls.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class FightModeDataManager : DataHandlerBase
{

    #region Attributes

    private FightMode                    m_fight;

    private string                       m_canBeUnlocked;
    private string                       m_isFinished;
    private string                       m_isRipOffDone;
    private string                       m_ripOffCount;
    
    private string                       m_objKeys;
    private string                       m_lockKey;
    private string                       m_sunShineStatus;
    private string                       m_attemptCount;
    private string                       m_winCount;

    #endregion

    #region Initialization_and_Finalization

    /// <summary>
    /// All keys are fixed here, so ParentMode and Key must be set before construction. For example,
    /// parent "L1" and fight "F2" give "L1F2_isFinished", and objective keys use the bare "L1F2"
    /// prefix followed by the objective name.
    /// </summary>
    public FightModeDataManager(FightMode a_fightMode)
    {
        m_fight = a_fightMode;
        m_canBeUnlocked = m_fight.ParentMode.Key + m_fight.Key + "_canBeUnlocked";
        m_isFinished = m_fight.ParentMode.Key + m_fight.Key + "_isFinished";
        m_isRipOffDone = m_fight.ParentMode.Key + m_fight.Key + "_isRipOffDone";
        m_ripOffCount = m_fight.ParentMode.Key + m_fight.Key + "_ripOffCount";
        m_objKeys = m_fight.ParentMode.Key + m_fight.Key;
        m_lockKey = m_fight.ParentMode.Key + m_fight.Key + "_isLocked";
        m_sunShineStatus = m_fight.ParentMode.Key + m_fight.Key + "_sunShineStatus";
        m_attemptCount = m_fight.ParentMode.Key + m_fight.Key + "_AttemptCount";
        m_winCount = m_fight.ParentMode.Key + m_fight.Key + "_WinCount";
    }

    ~FightModeDataManager()
    {
    }

    #endregion

    #region Functionality

    public void SaveFinishedStatus()
    {
        DataUtility.SetBool(m_isFinished, m_fight.IsFinished);
    }

    public void SaveCanBeUnlockedStatus()
    {
        DataUtility.SetBool(m_canBeUnlocked, m_fight.CanBeUnLocked);
    }

    public void SaveRipOffStatus()
    {
        DataUtility.SetBool(m_isRipOffDone, m_fight.IsRipOffDone);
    }

    public void SaveRipOffCount()
    {
        DataUtility.SetInt(m_ripOffCount, m_fight.RipOffCount);
    }

    public void SaveLockStatus()
    {
        DataUtility.SetBool(m_lockKey, m_fight.IsLocked);
    }

    public void SaveSunShineStatus()
    {
        DataUtility.SetBool(m_sunShineStatus, m_fight.IsSunShineCollected);
    }

    public void SaveObjectiveStatus()
    {
        // Only non-zero entries are written, so a zero leaves any earlier stored value for that
        // objective in place.
        foreach (KeyValuePair<string, int> l_pair in m_fight.ObjCollection)
        {
            if (l_pair.Value != 0)
                DataUtility.SetInt(m_objKeys + l_pair.Key, l_pair.Value);
        }
    }

    public void SaveObjectiveStatus(string a_ObjKey, int a_StarsEarned)
    {
        // Writes unconditionally, so unlike the loop above it stores a zero value.
        DataUtility.SetInt(m_objKeys + a_ObjKey, a_StarsEarned);
    }

    public void SaveAttemptStatus()
    {
        DataUtility.SetInt(m_attemptCount, m_fight.FightAttempts);
    }

    public void SaveWinCountStatus()
    {
        DataUtility.SetInt(m_winCount, m_fight.FightWins);
    }


    public bool GetFinishedStatus()
    {
        return DataUtility.GetBool(m_isFinished, false);
    }

    public bool GetCanBeUnlockedStatus()
    {
        return DataUtility.GetBool(m_canBeUnlocked, false);
    }

    public bool GetRipOffStatus()
    {
        return DataUtility.GetBool(m_isRipOffDone, false);
    }

    public int GetRipOffCount()
    {
        return DataUtility.GetInt(m_ripOffCount, 0);
    }


    public bool GetLockStatus()
    {
        // Passes true where the other flag reads pass false, matching the fight's constructor,
        // which starts it locked.
        return DataUtility.GetBool(m_lockKey, true);
    }

    public bool GetSunShineStatus()
    {
        return DataUtility.GetBool(m_sunShineStatus, false);
    }

    public void GetObjectiveStatus()
    {
        // Keys are copied to a list first because assigning through the indexer while enumerating
        // the dictionary itself can invalidate the enumerator.
        List<string> l_temList = new List<string>(m_fight.ObjCollection.Keys);
        for (int i = 0; i < l_temList.Count; i++)
        {
            // Each objective is read with 0 passed as the second argument, the same value
            // LoadObjectives gave it.
            m_fight.ObjCollection[l_temList[i]] = DataUtility.GetInt(m_objKeys + l_temList[i], 0);
        }
    }

    public int GetAttemptStatus()
    {
        return DataUtility.GetInt(m_attemptCount, 0);
    }
    
    public int GetWinStatus()
    {
        return DataUtility.GetInt(m_winCount, 0);
    }

    #endregion

}
