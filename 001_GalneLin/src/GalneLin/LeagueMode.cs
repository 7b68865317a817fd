using System;
using System.Collections.Generic;

namespace GalneLin
{
    /// <summary>
    /// One league: what LeagueInfoReader reads for it (names, arena, the keys of its story, grind
    /// and wrangler fights, win rewards, messages), its fights once loaded, and its saved status
    /// (locked, can be unlocked, finished) through LeagueDataManager. Its stars are the sum of its
    /// story fights' stars.
    /// </summary>
    [Serializable]
    public class LeagueMode : GameModeBase
    {
        #region Attributes

        private string m_icon;
        private string m_npcKey;
        private string m_leagueTitle;
        private string m_gameOverTitle;
        private string m_fightKeys;
        private string m_wranglerFightKeys;
        private string m_grindFightKeys;
        private string m_fightsToGrindKeys;
        private int m_xpOnWin;
        private int m_starsOnWin;
        private string[] m_leagueWinMsgKeys;
        private string[] m_leagueUnlockMsgKeys;

        #endregion

        #region Initialization

        public LeagueMode()
        {
            m_modeType = eGameMode.LEAGUE;
        }

        #endregion

        #region Properties

        public string Icon
        {
            get { return m_icon; }
            set { m_icon = value; }
        }

        public string NPCKey
        {
            get { return m_npcKey; }
            set { m_npcKey = value; }
        }

        public string LeagueTitle
        {
            get { return m_leagueTitle; }
            set { m_leagueTitle = value; }
        }

        public string GameOverTitle
        {
            get { return m_gameOverTitle; }
            set { m_gameOverTitle = value; }
        }

        /// <summary>
        /// Comma-separated keys of the story fights, in order.
        /// </summary>
        public string FightKeys
        {
            get { return m_fightKeys; }
            set { m_fightKeys = value; }
        }

        public string WranglerFightkeys
        {
            get { return m_wranglerFightKeys; }
            set { m_wranglerFightKeys = value; }
        }

        public string GrindFightkeys
        {
            get { return m_grindFightKeys; }
            set { m_grindFightKeys = value; }
        }

        /// <summary>
        /// Comma-separated keys of the story fights that open the grind fights, one per grind
        /// fight and in the same order.
        /// </summary>
        public string FightsToGrindKeys
        {
            get { return m_fightsToGrindKeys; }
            set { m_fightsToGrindKeys = value; }
        }

        public int XpOnWin
        {
            get { return m_xpOnWin; }
            set { m_xpOnWin = value; }
        }

        public int StarsOnWin
        {
            get { return m_starsOnWin; }
            set { m_starsOnWin = value; }
        }

        public string[] LeagueWinMsgKeys
        {
            get { return m_leagueWinMsgKeys; }
            set { m_leagueWinMsgKeys = value; }
        }

        public string[] LeagueUnlockMsgKeys
        {
            get { return m_leagueUnlockMsgKeys; }
            set { m_leagueUnlockMsgKeys = value; }
        }

        #endregion

        #region Public_Functions

        /// <summary>
        /// Reads the saved status; a league never saved is locked, cannot be unlocked yet and is
        /// not finished.
        /// </summary>
        public void SetLeagueStatus()
        {
            LeagueDataManager l_dataMngr = new LeagueDataManager(this);
            m_isLocked = l_dataMngr.GetLockStatus();
            m_canBeUnLocked = l_dataMngr.GetCanBeUnlocked();
            m_isFinished = l_dataMngr.GetFinishedStatus();
        }

        public void SaveStatus()
        {
            LeagueDataManager l_dataMngr = new LeagueDataManager(this);
            l_dataMngr.SaveLockStatus();
            l_dataMngr.SaveCanBeUnLockedStatus();
            l_dataMngr.SaveFinishedStatus();
        }

        /// <summary>
        /// Looks in the story, grind and wrangler fights; null for a key the league does not have.
        /// </summary>
        public FightModeBase GetFightFromKey(string a_key)
        {
            FightModeBase l_fight = FindFight(m_allFights, a_key);
            if (l_fight == null)
            {
                l_fight = FindFight(m_grindFights, a_key);
            }
            if (l_fight == null)
            {
                l_fight = FindFight(m_wranglerFights, a_key);
            }
            return l_fight;
        }

        /// <summary>
        /// The fight that leads to the league's last (boss) fight: the one before it in the story.
        /// </summary>
        public FightModeBase GetPrevFight()
        {
            return m_allFights[m_allFights.Count - 2];
        }

        /// <summary>
        /// The fight after the current one in the story; after the league's last fight, the first
        /// fight of the next league (the last fight itself when there is no next league).
        /// </summary>
        public override FightModeBase GetNextFight()
        {
            int l_position = m_allFights.IndexOf(m_currentFight);
            if (l_position + 1 < m_allFights.Count)
            {
                return m_allFights[l_position + 1];
            }

            List<GameModeBase> l_leagues = GameManager.Instance.GameModeManagersList[eGameMode.LEAGUE].ModeList;
            if (m_index + 1 < l_leagues.Count)
            {
                return l_leagues[m_index + 1].AllFights[0];
            }
            return m_currentFight;
        }

        /// <summary>
        /// Stars won in the league's story fights.
        /// </summary>
        public override int GetStarsCollected()
        {
            int l_stars = 0;
            for (int i = 0; i < m_allFights.Count; i++)
            {
                l_stars += m_allFights[i].GetStarsCollected();
            }
            return l_stars;
        }

        /// <summary>
        /// The most stars the league's story fights can give.
        /// </summary>
        public int GetTotalStars()
        {
            int l_stars = 0;
            for (int i = 0; i < m_allFights.Count; i++)
            {
                l_stars += m_allFights[i].TotalStars;
            }
            return l_stars;
        }

        #endregion

        #region Private_Functions

        private static FightModeBase FindFight(List<FightModeBase> a_fights, string a_key)
        {
            for (int i = 0; i < a_fights.Count; i++)
            {
                if (a_fights[i].Key == a_key)
                {
                    return a_fights[i];
                }
            }
            return null;
        }

        #endregion
    }
}
