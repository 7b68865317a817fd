/*
 * Loads opponent definitions from a CSV resource, one opponent per line, into a dictionary keyed
 * by the first column. Upgrade and special-move keys are built by joining a zombie, weapon or
 * armor key with a level column. The string "NULL" marks an absent value throughout, and such
 * columns stay "NULL" rather than being joined. OpponentManager.Initialize must run before
 * GetOpponentInfo.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GalneLin
{	
    #region Var Definition

    [System.Serializable]
    public class OppZombieConfigDefinition
    {

        /// <summary>
        /// "NULL" is the marker for a missing key. Special and boost keys keep it unless their
        /// setters are called.
        /// </summary>
        private string m_ZombieKey = "NULL";
        private string m_ZombieHealthUpgradeKey = "NULL";
        private string m_ZombieDmageUpgradeKey = "NULL";
        private string m_WeaponKey = "NULL";
        private string m_WeaponUpgradekey = "NULL";
        private string m_ArmorKey = "NULL";
        private string m_ArmorUpgradeKey = "NULL";
        private string m_aiKey = "NULL";
        private string m_sp1_Key = "NULL";
        private string m_sp2_Key = "NULL";
        private string m_sp3_Key = "NULL";
        private string m_boostNormal = "NULL";
        private string m_boostSpecial = "NULL";

        /// <summary>
        /// Special-move and boost keys are not taken here; the loader sets them afterwards through
        /// the setters.
        /// </summary>
        public OppZombieConfigDefinition(string a_ZKey,string a_ZHealthKey,string a_ZDamageKey, string a_WpKey,string a_WpUpgradeKey,string a_ArmKey,string a_ArmUpgradeKey,string a_aiKey)
        {
            m_ZombieKey = a_ZKey;
            m_ZombieHealthUpgradeKey = a_ZHealthKey;
            m_ZombieDmageUpgradeKey = a_ZDamageKey;
            m_WeaponKey = a_WpKey;
            m_WeaponUpgradekey = a_WpUpgradeKey;
            m_ArmorKey = a_ArmKey;
            m_ArmorUpgradeKey = a_ArmUpgradeKey;
            m_aiKey = a_aiKey;
        }

        public string ZombieKey
        {
            get { return m_ZombieKey; }
        }
        public string ZombieHealthUpgradeKey
        {
            get { return m_ZombieHealthUpgradeKey; }
        }

        public string ZombieDamageUpgradeKey
        {
            get { return m_ZombieDmageUpgradeKey; }
        }

        public string WeaponKey
        {
            get { return m_WeaponKey; }
        }

        public string WeaponUpgradeKey
        {
            get { return m_WeaponUpgradekey; }
        }

        public string ArmorKey
        {
            get { return m_ArmorKey; }
        }

        public string ArmorUpgradeKey
        {
            get { return m_ArmorUpgradeKey; }
        }

        public string AIKey
        {
            get { return m_aiKey; }
        }

        public string Sp1_Key
        {
            get { return m_sp1_Key; }
            set { m_sp1_Key = value; }
        }

        public string Sp2_Key
        {
            get { return m_sp2_Key; }
            set { m_sp2_Key = value; }
        }

        public string Sp3_Key
        {
            get { return m_sp3_Key; }
            set { m_sp3_Key = value; }
        }

        public string BoostNormal
        {
            get { return m_boostNormal; }
            set { m_boostNormal = value; }
        }

        public string BoostSpecial
        {
            get { return m_boostSpecial; }
            set { m_boostSpecial = value; }
        }
    }
	
    #endregion

    #region Loader raw info

    [System.Serializable]
    public class OpponentInfoLoader : TextReaderBase
    {
        public OpponentInfoLoader( string a_filePath, string a_fileName, eFileExtension a_fileExt,
						        eParserType a_parserType, bool a_shouldCheckResource = true)
						        : base( a_filePath,  a_fileName,  a_fileExt,
						         a_parserType,  a_shouldCheckResource)
        {
        
        }
        
        ~OpponentInfoLoader()
        {
        }

        public Dictionary<string, OppZombieConfigDefinition> GetOpponentInfo()
        {
            Dictionary<string, OppZombieConfigDefinition> outPut = new Dictionary<string, OppZombieConfigDefinition>();
            OppZombieConfigDefinition refOpp = null;

            // Rows are split on '\n', and fields on every comma, with no quoting.
            string[] infoSet = FileData.Split('\n');

            string[] infoArray = null;

            for (int indx = 0; indx < infoSet.Length; indx++)
            {
                infoArray = null;
                infoArray = infoSet[indx].Split(',');

                // Rows with one field or fewer, such as a blank line, are skipped. For a repeated
                // opponent key the first row wins. A row with 2 to 14 fields makes the indexing
                // below throw.
                if (infoArray.Length > 1 && !outPut.ContainsKey(infoArray[(int)eOppInfoIndex.OpponentKey]))
                {
                    // Example: zombie "z" with HealthLevel "level_2" gives
                    // "z_HealthUpgrade_level_2", and weapon "w" with WeaponLevel "level_2" gives
                    // "w_upgrade_level_2". Note that the damage column comes before health in the
                    // file, while the constructor takes health first.
                    refOpp = new OppZombieConfigDefinition(infoArray[(int)eOppInfoIndex.ZombieKey], (infoArray[(int)eOppInfoIndex.HealthLevel] != "NULL" ? infoArray[(int)eOppInfoIndex.ZombieKey] + "_HealthUpgrade_" + infoArray[(int)eOppInfoIndex.HealthLevel] : "NULL"), (infoArray[(int)eOppInfoIndex.DamageLevel] != "NULL" ? infoArray[(int)eOppInfoIndex.ZombieKey] + "_DamageUpgrade_" + infoArray[(int)eOppInfoIndex.DamageLevel] : "NULL"), infoArray[(int)eOppInfoIndex.WeaponKey], (infoArray[(int)eOppInfoIndex.WeaponLevel] != "NULL" ? infoArray[(int)eOppInfoIndex.WeaponKey] + "_upgrade_" + infoArray[(int)eOppInfoIndex.WeaponLevel] : "NULL"), infoArray[(int)eOppInfoIndex.ArmorKey], (infoArray[(int)eOppInfoIndex.ArmorLevel] != "NULL" ? infoArray[(int)eOppInfoIndex.ArmorKey] + "_upgrade_" + infoArray[(int)eOppInfoIndex.ArmorLevel] : "NULL"), infoArray[(int)eOppInfoIndex.AIKey]);

                    // The level is appended with no separator, so level "level_15" gives
                    // "z_Special_moves_sp_1level_15".
                    refOpp.Sp1_Key = (infoArray[(int)eOppInfoIndex.SP1Level] != "NULL" ? infoArray[(int)eOppInfoIndex.ZombieKey] + "_Special_moves_sp_1" + infoArray[(int)eOppInfoIndex.SP1Level] : "NULL");
                    refOpp.Sp2_Key = (infoArray[(int)eOppInfoIndex.SP2Level] != "NULL" ? infoArray[(int)eOppInfoIndex.ZombieKey] + "_Special_moves_sp_2" + infoArray[(int)eOppInfoIndex.SP2Level] : "NULL");
                    refOpp.Sp3_Key = (infoArray[(int)eOppInfoIndex.SP3Level] != "NULL" ? infoArray[(int)eOppInfoIndex.ZombieKey] + "_Special_moves_sp_3" + infoArray[(int)eOppInfoIndex.SP3Level] : "NULL");
                    // Boost columns are copied as-is, including "NULL".
                    refOpp.BoostNormal = infoArray[(int)eOppInfoIndex.Boost_Normal];
                    refOpp.BoostSpecial = infoArray[(int)eOppInfoIndex.Boost_Special];
                    outPut.Add(infoArray[(int)eOppInfoIndex.OpponentKey], refOpp);
                }
            }

            return outPut;
        }

        /// <summary>
        /// Column positions in each CSV row. Column 1 (Type) is never read, and MAX is the column
        /// count, 15.
        /// </summary>
        private enum eOppInfoIndex
        {
            OpponentKey = 0,
            Type =1,
            ZombieKey = 2,
            DamageLevel = 3,
            HealthLevel =4,
            WeaponKey =5 ,
            WeaponLevel =6 ,
            ArmorKey =7 ,
            ArmorLevel =8 ,
            SP1Level =9,
            SP2Level=10,
            SP3Level =11,
            Boost_Normal=12,
            Boost_Special =13 ,
            AIKey=14,
            MAX=15
        }
    }
	
    #endregion

    #region Opponent Manager

    [System.Serializable]
    public class OpponentManager
    {
        /// <summary>
        /// Stays null until Initialize fills it.
        /// </summary>
        private Dictionary<string, OppZombieConfigDefinition> m_opponentCollection;

        #region Public members

        public OpponentManager()
        {

        }

        private Dictionary<string, OppZombieConfigDefinition> OpponentCollection
        {
			get{ return m_opponentCollection;}	
            set{ m_opponentCollection = value;}
        }

        #endregion

        #region Class Function

        ~OpponentManager()
        {
            m_opponentCollection = null;
        }

        public void Initialize()
        {
            // Reads "Opponents/OpponentInfo" as a csv. Each call replaces the whole collection.
            OpponentInfoLoader temp = new OpponentInfoLoader("Opponents/", "OpponentInfo",  eFileExtension.csv, eParserType.GAME_VAR_DATA);
           
           m_opponentCollection = temp.GetOpponentInfo();
        }

        /// <summary>
        /// Returns null for an unknown key. Before Initialize the collection is null, so this
        /// throws.
        /// </summary>
        public OppZombieConfigDefinition GetOpponentInfo(string a_oppKey)
        {

            if(m_opponentCollection.ContainsKey(a_oppKey))
            {
                return m_opponentCollection[a_oppKey];
            }

            return null;
        }


        #endregion

    }

    #endregion
}
