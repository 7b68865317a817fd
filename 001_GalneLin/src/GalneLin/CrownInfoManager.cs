using System;
using System.Collections.Generic;

namespace GalneLin
{
    /// <summary>
    /// The crowns of every league, read from XMLData/Crowns/CrownInfo: under root, one node per
    /// league key holding one node per crown (the node name is the crown's key) with its
    /// zombie_key and its reward in silver and gold (-9 for none).
    /// </summary>
    [Serializable]
    public class CrownInfoManager
    {
        #region Attributes

        private const string CROWN_INFO_PATH = "XMLData/Crowns/CrownInfo";

        private Dictionary<string, List<CrownData>> m_leagueCrowns;

        #endregion

        #region Initialization

        public CrownInfoManager()
        {
            m_leagueCrowns = new CrownInfoReader(CROWN_INFO_PATH, eParserType.RESOURCE, true).GetAllCrowns();
        }

        ~CrownInfoManager()
        {
            m_leagueCrowns = null;
        }

        #endregion

        #region Public_Functions

        /// <summary>
        /// The league's crowns in file order; an empty list for a league without crowns.
        /// </summary>
        public List<CrownData> GetLeagueCrownData(string a_leagueKey)
        {
            List<CrownData> l_crowns;
            if (m_leagueCrowns.TryGetValue(a_leagueKey, out l_crowns))
            {
                return l_crowns;
            }
            return new List<CrownData>();
        }

        /// <summary>
        /// The league's boss was beaten with this zombie: its crown opens (once) and is saved.
        /// </summary>
        public void SetUnLockStatus(string a_leagueKey, string a_zombieKey)
        {
            List<CrownData> l_crowns = GetLeagueCrownData(a_leagueKey);
            for (int i = 0; i < l_crowns.Count; i++)
            {
                if (l_crowns[i].m_zombieKey == a_zombieKey && l_crowns[i].m_isLocked)
                {
                    l_crowns[i].SaveUnLockStatus(true);
                }
            }
        }

        #endregion

        #region Reader

        /// <summary>
        /// Reads the crown file: root/&lt;league&gt;/&lt;crown&gt;/{zombie_key, silver, gold}.
        /// </summary>
        private class CrownInfoReader : XMLReaderBase
        {
            private const string m_root = "root/";
            private const string m_zombieKey = "/zombie_key";
            private const string m_silver = "/silver";
            private const string m_gold = "/gold";

            public CrownInfoReader(string a_path, eParserType a_resourceType, bool a_shouldCheckResources)
                : base(a_path, a_resourceType, a_shouldCheckResources, false)
            {
            }

            public Dictionary<string, List<CrownData>> GetAllCrowns()
            {
                Dictionary<string, List<CrownData>> l_leagueCrowns = new Dictionary<string, List<CrownData>>();
                List<string> l_leagueKeys = GetAllChildrenNodeNamesList("root");
                for (int i = 0; i < l_leagueKeys.Count; i++)
                {
                    List<CrownData> l_crowns = new List<CrownData>();
                    string l_leaguePath = m_root + l_leagueKeys[i] + "/";
                    List<string> l_crownKeys = GetAllChildrenNodeNamesList(m_root + l_leagueKeys[i]);
                    for (int j = 0; j < l_crownKeys.Count; j++)
                    {
                        string l_crownPath = l_leaguePath + l_crownKeys[j];
                        CurrencyHolder l_reward = new CurrencyHolder(
                            Utility.ParseStrToInt(GetDataForNode(l_crownPath + m_silver), -9),
                            Utility.ParseStrToInt(GetDataForNode(l_crownPath + m_gold), -9));
                        l_crowns.Add(new CrownData(l_crownKeys[j], GetDataForNode(l_crownPath + m_zombieKey), l_reward));
                    }
                    l_leagueCrowns[l_leagueKeys[i]] = l_crowns;
                }
                return l_leagueCrowns;
            }
        }

        #endregion
    }
}
