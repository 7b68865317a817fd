/*
 * Models a grind fight that shares the fight-state fields of FightModeBase but never counts toward
 * stars: TotalStars and GetStarsCollected both return 0. LoadSavedData restores saved progress and
 * SaveFightStats writes it, each through a fresh GrindFightModeDataManager. That manager stores
 * fewer values than FightMode's, with no rip-off count and no sunshine flag. LoadObjectives must
 * run before LoadSavedData so that stored objective values have keys to land in.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;



namespace GalneLin
{
    [Serializable]
    public class GrindFightMode : FightModeBase
    {

        #region Attributes

        string m_fightUnlockKey;

        #endregion


        #region Initialization

        /// <summary>
        /// Fixes the fight type to GRIND_FIGHT and starts the fight locked. Both rewards start from
        /// the same constructor values until the reader overwrites them.
        /// </summary>
        public GrindFightMode(GameModeBase a_parentMode)
        {
            m_fightType = eFightType.GRIND_FIGHT;
            m_parentMode = a_parentMode;
            m_RewardOnWin = new Reward(-10, -10, 0, 0);
            m_RewardOnLose = new Reward(-10, -10, 0, 0);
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
            // Returns 0 whatever the objectives hold, so grind fights add nothing to star totals.
            get { return 0; }
        }


        /// <summary>
        /// Backed only by m_fightUnlockKey. GetFightMode never assigns it, so it stays null until
        /// set elsewhere.
        /// </summary>
        public override string FightUnlockKey
        {
            get { return m_fightUnlockKey; }
            set { m_fightUnlockKey = value; }
        }
        ~GrindFightMode()
        {
        }

        public override void Initialize(ref MyDelegates.DelegateVoid a_del)
        {

        }

        public void LoadObjectives()
        {
            // A comma list such as "a, ,b" becomes keys a and b at 0. Blanks are skipped, and a
            // repeated key makes Dictionary.Add throw.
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

        public override int GetStarsCollected()
        {
            return 0;
        }

        /// <summary>
        /// Saves every value LoadSavedData reads, in a different order. The order does not matter
        /// because each value goes to its own key.
        /// </summary>
        public override void SaveFightStats()
        {
            GrindFightModeDataManager l_dataManager = new GrindFightModeDataManager(this);

            l_dataManager.SaveAttemptStatus();
            l_dataManager.SaveFinishedStatus();
            l_dataManager.SaveRipOffStatus();
            l_dataManager.SaveWinCountStatus();
            l_dataManager.SaveObjectiveStatus();
            l_dataManager.SaveLockStatus();
            l_dataManager.SaveCanBeUnlockedStatus();
        }

        public override void SaveSpecificObjectiveStars(string a_ObjKey, int a_StarsEarned)
        {
            // The base call runs first, then the single objective value is written directly to
            // storage, including zero.
            base.SaveSpecificObjectiveStars(a_ObjKey, a_StarsEarned);
            GrindFightModeDataManager l_dataManager = new GrindFightModeDataManager(this);
            l_dataManager.SaveObjectiveStatus(a_ObjKey, a_StarsEarned);
        }


        public void LoadSavedData()
        {
            GrindFightModeDataManager l_dataMngr = new GrindFightModeDataManager(this);
            m_isFinished = l_dataMngr.GetFinishedStatus();
            m_canBeUnLocked = l_dataMngr.GetCanBeUnlockedStatus();
            m_isRipOffDone = l_dataMngr.GetRipOffStatus();
            m_isLocked = l_dataMngr.GetLockStatus();
            m_FightAttempts = l_dataMngr.GetAttemptStatus();
            m_FightWins = l_dataMngr.GetWinStatus();
            l_dataMngr.GetObjectiveStatus();
        }
        public override void OnFightSelected()
        {
            LoadOpponentConfiguration();
            AnalyticsEventHandler.MainMenu("Fight");
        }
        public override void MamageFightEndStats()
        {
            base.MamageFightEndStats();
        }

        public override void ManageFightWinStats()
        {
            base.ManageFightWinStats();
        }
        #endregion

    }
}
