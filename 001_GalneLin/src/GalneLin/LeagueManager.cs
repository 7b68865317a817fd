using System;
using System.Collections.Generic;

namespace GalneLin
{
    /// <summary>
    /// The league mode: every league with its fights, which league the player is in, and the
    /// leagues' crowns. The leagues come from XMLData/Leagues/LeagueInfo (in file order); each
    /// league's story, grind and wrangler fights from XMLData/Fights/&lt;league key&gt;,
    /// XMLData/GrindFights/&lt;league key&gt; and XMLData/WranglerFights/&lt;league key&gt;.
    /// Saved locks default to locked, so the first league and its first fight are opened here.
    /// </summary>
    [Serializable]
    public class LeagueManager : GameModeManagerBase
    {
        #region Attributes

        private const string LEAGUE_INFO_PATH = "XMLData/Leagues/LeagueInfo";
        private const string FIGHTS_PATH = "XMLData/Fights/";
        private const string GRIND_FIGHTS_PATH = "XMLData/GrindFights/";
        private const string WRANGLER_FIGHTS_PATH = "XMLData/WranglerFights/";

        private CrownInfoManager m_crownInfoManager;

        #endregion

        #region Initialization

        /// <summary>
        /// Loads every league and its fights; the first league is the current one.
        /// </summary>
        public LeagueManager()
        {
            m_modeType = eGameMode.LEAGUE;

            LeagueInfoReader l_leagueReader = new LeagueInfoReader(LEAGUE_INFO_PATH, eParserType.RESOURCE, true);
            m_modeList = l_leagueReader.GetAllDefaultLeaguesList();
            for (int i = 0; i < m_modeList.Count; i++)
            {
                LoadFights((LeagueMode)m_modeList[i]);
            }

            OpenFirstLeague();

            m_crownInfoManager = new CrownInfoManager();
            m_currentMode = m_modeList[0];
        }

        ~LeagueManager()
        {
            m_modeList = null;
            m_crownInfoManager = null;
        }

        #endregion

        #region Properties

        public CrownInfoManager CrownInfoManager
        {
            get { return m_crownInfoManager; }
        }

        #endregion

        #region Public_Functions

        public void SetCurrentLeague(int a_index)
        {
            m_currentMode = m_modeList[a_index];
        }

        public void SetCurrentLeague(LeagueMode a_league)
        {
            m_currentMode = a_league;
        }

        /// <summary>
        /// Null for a key no league has.
        /// </summary>
        public LeagueMode GetLeague(string a_key)
        {
            for (int i = 0; i < m_modeList.Count; i++)
            {
                if (m_modeList[i].Key == a_key)
                {
                    return (LeagueMode)m_modeList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The league after the current one; the last league when the current one is the last.
        /// </summary>
        public override LeagueMode GetNextLeague()
        {
            int l_next = Math.Min(m_currentMode.Index + 1, m_modeList.Count - 1);
            return (LeagueMode)m_modeList[l_next];
        }

        /// <summary>
        /// All the sunshine the story fights of every league can give.
        /// </summary>
        public int GetTotalSunShineForLeagues()
        {
            int l_total = 0;
            for (int i = 0; i < m_modeList.Count; i++)
            {
                for (int j = 0; j < m_modeList[i].AllFights.Count; j++)
                {
                    l_total += m_modeList[i].AllFights[j].SunshineBonus;
                }
            }
            return l_total;
        }

        #endregion

        #region Private_Functions

        /// <summary>
        /// Reads the league's fights of each kind in the order of its key lists; a kind with no
        /// keys has no file to read. A grind fight is opened by the story fight at the same
        /// position in FightsToGrindKeys.
        /// </summary>
        private void LoadFights(LeagueMode a_league)
        {
            string[] l_keys = SplitKeys(a_league.FightKeys);
            if (l_keys.Length > 0)
            {
                FightInfoReader l_reader = new FightInfoReader(FIGHTS_PATH + a_league.Key, eParserType.RESOURCE, true);
                for (int i = 0; i < l_keys.Length; i++)
                {
                    FightModeBase l_fight = l_reader.GetFightMode(l_keys[i], a_league);
                    l_fight.Index = i;
                    a_league.AllFights.Add(l_fight);
                }
            }

            l_keys = SplitKeys(a_league.GrindFightkeys);
            if (l_keys.Length > 0)
            {
                string[] l_unlockKeys = SplitKeys(a_league.FightsToGrindKeys);
                GrindFightInfoReader l_reader = new GrindFightInfoReader(GRIND_FIGHTS_PATH + a_league.Key, eParserType.RESOURCE, true);
                for (int i = 0; i < l_keys.Length; i++)
                {
                    FightModeBase l_fight = l_reader.GetFightMode(l_keys[i], a_league);
                    l_fight.Index = i;
                    if (i < l_unlockKeys.Length)
                    {
                        l_fight.FightUnlockKey = l_unlockKeys[i];
                    }
                    a_league.GrindFights.Add(l_fight);
                }
            }

            l_keys = SplitKeys(a_league.WranglerFightkeys);
            if (l_keys.Length > 0)
            {
                WranglerFightInfoReader l_reader = new WranglerFightInfoReader(WRANGLER_FIGHTS_PATH + a_league.Key, eParserType.RESOURCE, true);
                for (int i = 0; i < l_keys.Length; i++)
                {
                    FightModeBase l_fight = l_reader.GetFightMode(l_keys[i], a_league);
                    l_fight.Index = i;
                    a_league.WranglerFights.Add(l_fight);
                }
            }
        }

        /// <summary>
        /// "a, b,,c" gives a, b and c; an empty text gives none.
        /// </summary>
        private static string[] SplitKeys(string a_keys)
        {
            List<string> l_keys = new List<string>();
            string[] l_parts = a_keys.Split(',');
            for (int i = 0; i < l_parts.Length; i++)
            {
                if (l_parts[i].Trim().Length > 0)
                {
                    l_keys.Add(l_parts[i].Trim());
                }
            }
            return l_keys.ToArray();
        }

        /// <summary>
        /// On a fresh profile every saved lock reads as locked; the first league and its first
        /// fight are always open to the player.
        /// </summary>
        private void OpenFirstLeague()
        {
            LeagueMode l_firstLeague = (LeagueMode)m_modeList[0];
            if (l_firstLeague.IsLocked)
            {
                l_firstLeague.IsLocked = false;
                l_firstLeague.SaveStatus();
            }

            FightModeBase l_firstFight = l_firstLeague.AllFights[0];
            if (l_firstFight.IsLocked)
            {
                l_firstFight.IsLocked = false;
                l_firstFight.SaveFightStats();
            }
        }

        #endregion
    }
}
