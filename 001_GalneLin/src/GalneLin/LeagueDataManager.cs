/*
 * Persists a league's lock, can-be-unlocked and finished flags under keys built from its Key, and
 * builds league modes from an XML file under root. LeagueDataManager only reads and writes these
 * booleans; callers decide when each is saved. LeagueInfoReader walks each child node of root,
 * reads its fields into a new LeagueMode, numbers the modes in document order, and has each one
 * set its own status last.
 */
using UnityEngine;
using System;
//////////////////////////////////////////////////////////////////
//Class: LeagueDataManager
//Description: manages saving and reloading of all league data
/////////////////////////////////////////////////////////////////
namespace GalneLin
{
    [Serializable]
    public class LeagueDataManager : DataHandlerBase
    {


        /// <summary>
        /// The league whose flags are stored; its Key must be set before construction, because the
        /// keys are built from it.
        /// </summary>
        LeagueMode m_league;

        private string m_isLocked;
        private string m_canBeUnLocked;
        private string m_isFinished;

        //CONSTRUCOTR DESTRUCTOR
        public LeagueDataManager(LeagueMode a_league)
        {
            m_league = a_league;

            // Keys are built once; for example, Key "league_1" gives "league_1_isLocked".
            m_isLocked = m_league.Key + "_isLocked";
            m_canBeUnLocked = m_league.Key + "_canBeUnLocked";            
            m_isFinished = m_league.Key + "_isFinished";
        }

        ~LeagueDataManager() { }


        /// <summary>
        /// Each Save method writes the league's current value under its own key, independently of
        /// the other two.
        /// </summary>
        public void SaveLockStatus()
        {
            DataUtility.SetBool(m_isLocked, m_league.IsLocked);
        }

        public void SaveCanBeUnLockedStatus()
        {
            DataUtility.SetBool(m_canBeUnLocked, m_league.CanBeUnLocked);
        }

        public void SaveFinishedStatus()
        {
            DataUtility.SetBool(m_isFinished, m_league.IsFinished);
        }

        /// <summary>
        /// With nothing stored, a league reads as locked, not unlockable and not finished, going by
        /// the fallback values passed as the second argument.
        /// </summary>
        public bool GetLockStatus()
        {
            return DataUtility.GetBool(m_isLocked, true);
        }

        public bool GetCanBeUnlocked()
        {
            return DataUtility.GetBool(m_canBeUnLocked, false);
        }

        public bool GetFinishedStatus()
        {
            return DataUtility.GetBool(m_isFinished, false);
        }
    }

    ////////////////////////////////////////////////////////////
    //Class: LeagueInfoReader
    ////////////////////////////////////////////////////////////

    [System.Serializable]
    public class LeagueInfoReader: XMLReaderBase
    {
        /// <summary>
        /// Node suffixes appended to root/&lt;league key&gt;, as in root/&lt;key&gt;/name.
        /// </summary>
        string m_name = "/name";
        string m_icon = "/icon";
        string m_arena = "/arena_id";
        string m_fights = "/fights";
        string m_wranglerFights = "/wrangler_fights";
        string m_grindFights = "/grind_fights";
        string m_winXp = "/win_xp";
        string m_winStars = "/win_stars";
        string m_fighstToGrind = "/fights_to_grind";
        string m_npcKey = "/npc_key";
        string m_leagueWinMsg = "/league_win_msg";
        string m_leagueUnlockMsg = "/league_unlock_msg";
        string m_leagueTitle = "/league_title";
        string m_gameOverTitle = "/game_over_title";

        /// <summary>
        /// The base constructor always receives false for encryption; a_isFileEncrypted is accepted
        /// but not passed on.
        /// </summary>
        public LeagueInfoReader(string a_path, eParserType a_resourceType, bool a_shouldCheckResources, bool a_isFileEncrypted = false) : base(a_path, a_resourceType, a_shouldCheckResources, false) { }
        ~LeagueInfoReader() { }

        /// <summary>
        /// Index follows the order of root's child nodes: the first league gets 0, the next 1, and
        /// so on; an empty root gives an empty list.
        /// </summary>
        public System.Collections.Generic.List<GameModeBase> GetAllDefaultLeaguesList() {
            System.Collections.Generic.List<GameModeBase> retList = new System.Collections.Generic.List<GameModeBase>();
            System.Collections.Generic.List<string> leagueKeyList = GetAllChildrenNodeNamesList("root");
            int i = 0;
            foreach(string lKey in leagueKeyList){
                GameModeBase lMode = GetLeageMode(lKey);
                lMode.Index = i;
                retList.Add(lMode);
                ++i;
            }
            return retList;
        }

        private LeagueMode GetLeageMode(string a_leagueKey) {
	        
		    LeagueMode lMode = new LeagueMode();	
		    lMode.Key = a_leagueKey;
		    lMode.Name = GetDataForNode("root/" + a_leagueKey + m_name);
		    lMode.Icon = GetDataForNode("root/" + a_leagueKey + m_icon);
		    
		    // eScene.MAX is passed to ParseEnum as the default for the arena, and 0 is passed to
		    // ParseStrToInt as the default for win XP and stars.
		    lMode.Arena                 = Utility.ParseEnum(eScene.MAX,GetDataForNode("root/" + a_leagueKey + m_arena));
		    lMode.FightKeys             = GetDataForNode("root/" + a_leagueKey + m_fights);
		    lMode.WranglerFightkeys     = GetDataForNode("root/" + a_leagueKey + m_wranglerFights);
		    lMode.GrindFightkeys        = GetDataForNode("root/" + a_leagueKey + m_grindFights);
		    lMode.FightsToGrindKeys     = GetDataForNode("root/" + a_leagueKey + m_fighstToGrind);
		    lMode.XpOnWin               = Utility.ParseStrToInt(GetDataForNode("root/" + a_leagueKey + m_winXp), 0);
		    lMode.StarsOnWin            = Utility.ParseStrToInt(GetDataForNode("root/" + a_leagueKey + m_winStars), 0);
		    lMode.NPCKey                = GetDataForNode("root/" + a_leagueKey + m_npcKey);

		    // Comma-split message key lists; an empty string yields one empty entry, and spaces
		    // after commas stay part of the keys.
		    lMode.LeagueWinMsgKeys      = GetDataForNode("root/" + a_leagueKey + m_leagueWinMsg).Split(',');
		    lMode.LeagueUnlockMsgKeys   = GetDataForNode("root/" + a_leagueKey + m_leagueUnlockMsg).Split(',');
		    
		    lMode.LeagueTitle           = GetDataForNode("root/" + a_leagueKey + m_leagueTitle);
		    lMode.GameOverTitle         = GetDataForNode("root/" + a_leagueKey + m_gameOverTitle);

		    // Runs after every field is filled, so the status setup sees the complete league.
		    lMode.SetLeagueStatus();
		    return lMode;

        }
    }
}
