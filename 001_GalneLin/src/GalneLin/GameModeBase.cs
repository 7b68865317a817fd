using System;
using System.Collections.Generic;

namespace GalneLin
{
    /// <summary>
    /// One mode the player plays through (a league): its fights (story, grind and wrangler), which
    /// of them is being played, and whether the mode is open to the player.
    /// </summary>
    [Serializable]
    public abstract class GameModeBase
    {
        #region Attributes

        protected string m_key;
        protected string m_name;
        protected int m_index;
        protected eGameMode m_modeType;
        protected eScene m_arena;
        protected bool m_isLocked;
        protected bool m_canBeUnLocked;
        protected bool m_isFinished;

        protected List<FightModeBase> m_allFights;
        protected List<FightModeBase> m_grindFights;
        protected List<FightModeBase> m_wranglerFights;
        protected FightModeBase m_currentFight;

        #endregion

        #region Initialization

        /// <summary>
        /// Starts locked with no fights.
        /// </summary>
        public GameModeBase()
        {
            m_isLocked = true;
            m_allFights = new List<FightModeBase>();
            m_grindFights = new List<FightModeBase>();
            m_wranglerFights = new List<FightModeBase>();
        }

        #endregion

        #region Properties

        public string Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Position in the manager's mode list.
        /// </summary>
        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }

        public eGameMode ModeType
        {
            get { return m_modeType; }
        }

        public eScene Arena
        {
            get { return m_arena; }
            set { m_arena = value; }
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

        /// <summary>
        /// Set once the player has won the mode's last fight.
        /// </summary>
        public bool IsFinished
        {
            get { return m_isFinished; }
            set { m_isFinished = value; }
        }

        /// <summary>
        /// The story fights, in order.
        /// </summary>
        public List<FightModeBase> AllFights
        {
            get { return m_allFights; }
        }

        public List<FightModeBase> GrindFights
        {
            get { return m_grindFights; }
        }

        public List<FightModeBase> WranglerFights
        {
            get { return m_wranglerFights; }
        }

        /// <summary>
        /// The fight being played or about to be played; null until one is chosen.
        /// </summary>
        public FightModeBase CurrentFight
        {
            get { return m_currentFight; }
            set { m_currentFight = value; }
        }

        #endregion

        #region Abstract

        /// <summary>
        /// The fight that comes after the current one.
        /// </summary>
        public abstract FightModeBase GetNextFight();

        /// <summary>
        /// Stars the player has won in this mode.
        /// </summary>
        public abstract int GetStarsCollected();

        #endregion
    }
}
