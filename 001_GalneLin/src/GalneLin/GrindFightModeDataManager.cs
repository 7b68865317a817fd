/*
 * Persists one GrindFightMode's progress under keys built from the parent mode's key, the fight's
 * key and a suffix. Save methods copy the fight's properties into storage, and Get methods return
 * stored values. The exception is GetObjectiveStatus, which writes stored objective values
 * straight into the fight's ObjCollection. It handles a subset of FightModeDataManager's entries,
 * with no rip-off count or sunshine flag. Its key strings match that class's for the same parent
 * and fight keys.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using CodeStage.AntiCheat.ObscuredTypes;

namespace GalneLin
{
    [Serializable]
    public class GrindFightModeDataManager : DataHandlerBase
    {

        #region Attributes

        private GrindFightMode m_fight;

        private string m_canBeUnlocked;
        private string m_isFinished;
        private string m_isRipOffDone;
        
        private string m_objKeys;
        private string m_lockKey;
        private string m_attemptCount;
        private string m_winCount;

        #endregion

        #region Initialization_and_Finalization

        /// <summary>
        /// Keys are built once here, so ParentMode and Key must be set before construction. For
        /// example, parent "G" and fight "g1" give "Gg1_WinCount", and objective "o" is stored
        /// under "Gg1o".
        /// </summary>
        public GrindFightModeDataManager(GrindFightMode a_fightMode)
        {
            m_fight = a_fightMode;
            m_canBeUnlocked = m_fight.ParentMode.Key + m_fight.Key + "_canBeUnlocked";
            m_isFinished = m_fight.ParentMode.Key + m_fight.Key + "_isFinished";
            m_isRipOffDone = m_fight.ParentMode.Key + m_fight.Key + "_isRipOffDone";
            m_objKeys = m_fight.ParentMode.Key + m_fight.Key;
            m_lockKey = m_fight.ParentMode.Key + m_fight.Key + "_isLocked";
            m_attemptCount = m_fight.ParentMode.Key + m_fight.Key + "_AttemptCount";
            m_winCount = m_fight.ParentMode.Key + m_fight.Key + "_WinCount";
        }

        ~GrindFightModeDataManager()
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




        public void SaveLockStatus()
        {
            DataUtility.SetBool(m_lockKey, m_fight.IsLocked);
        }



        public void SaveObjectiveStatus()
        {

            foreach (KeyValuePair<string, int> l_pair in m_fight.ObjCollection)
            {
                // Zero values are skipped, so a zero in memory leaves any earlier stored value for
                // that objective.
                if (l_pair.Value != 0)
                    DataUtility.SetInt(m_objKeys + l_pair.Key, l_pair.Value);
            }
        }

        /// <summary>
        /// Writes even a zero, unlike the loop above.
        /// </summary>
        public void SaveObjectiveStatus(string a_ObjKey, int a_StarsEarned) {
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



        public bool GetLockStatus()
        {
            // Passes true, unlike the other flag reads, in line with the constructor starting the
            // fight locked.
            return DataUtility.GetBool(m_lockKey, true);
        }



        public void GetObjectiveStatus()
        {
            // Keys are copied first because writing through the indexer while enumerating the
            // dictionary can invalidate the enumerator.
            List<string> l_temList = new List<string>(m_fight.ObjCollection.Keys);
            for (int i = 0; i < l_temList.Count; i++)
            {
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
}
