/*
 * Builds a GrindFightMode from one keyed entry of an XML document read through XMLReaderBase. Each
 * private field is a path suffix. GetFightMode joins "root/", the fight key and a suffix into a
 * node path, fetches the node text and parses it into the matching property. After every field is
 * set, it loads the opponent definition, then the objective list and finally the saved progress,
 * so the returned fight carries both configuration and stored state.
 */
using GalneLin;
using GalneLin.BoardItems;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace GalneLin
{
    [Serializable]
    public class GrindFightInfoReader : XMLReaderBase
    {
        #region Fields

        /// <summary>
        /// Prefix for every node path. The suffixes below begin with a slash, so fight key "g1"
        /// with /name gives "root/g1/name".
        /// </summary>
        private string m_basePath = "root/";
        private string m_name = "/name";
        private string m_icon = "/icon";
        private string m_type = "/type";
        private string m_arenaId = "/arena_id";
        private string m_reqStars = "/req_stars";
        private string m_reqWrangler = "/req_wrangler";
        private string m_previous_fight = "/previous_fight";
        private string m_totalTime = "/total_time";
        private string m_zombieClass = "/zombie_class";
        private string m_zombieId = "/zombie_id";
        private string m_knucklesOnly = "/knuckles_only";
        private string m_venomDrainRate = "/venom_drain_rate";
        private string m_zombieBattleUse = "/zombie_battle_use";
        private string m_weaponBattleUse = "/weapon_battle_use";
        private string m_armorBattleUse = "/armor_battle_use";
        private string m_opponent = "/opponent";
        private string m_objectiveKeys = "/objectives";
        private string m_xpOnWin = "/win_xp";
        private string m_starsOnWin = "/win_stars";
        private string m_ripBonus = "/rip_bonus";
        private string m_commonComboBonus = "/common_combo_bonus";
        private string m_classComboBonus = "/class_combo_bonus";
        private string m_shortCinematicBonus = "/short_cinematic_bonus";
        private string m_projectileBonus = "/projectile_bonus";
        private string m_cinematicBiteBonus = "/cinematic_bite_bonus";
        private string m_knockDownBonus = "/knockdown_bonus";
        private string m_boostBonus = "/boost_bonus";
        private string m_weaponBonus = "/weapon_bonus";
        private string m_armorBonus = "/armor_bonus";
        private string m_timeBonus = "/time_bonus";
        /// <summary>
        /// Nested suffixes reach child nodes, for example "root/g1/win_cost/gold". The win_cost
        /// values feed RewardOnWin currency and the lose_cost values feed RewardOnLose currency.
        /// </summary>
        private string m_winCostGold = "/win_cost/gold";
        private string m_winCostSilver = "/win_cost/silver";
        private string m_loseCostGold = "/lose_cost/gold";
        private string m_loseCostSilver = "/lose_cost/silver";
        private string m_descText = "/description_text";
        private string m_npc_key = "/npc_key";

        #endregion

        #region Constructors

        /// <summary>
        /// Arguments pass unchanged to XMLReaderBase, and the encryption flag defaults to false.
        /// </summary>
        public GrindFightInfoReader(string a_path,
                           eParserType a_resourceType,
                           bool a_shouldCheckLocal,
                           bool a_isFileEncrypted = false)
            : base(a_path, a_resourceType, a_shouldCheckLocal, a_isFileEncrypted)
        { }

        #endregion

        #region Destructors


        ~GrindFightInfoReader()
        { }


        public GrindFightMode GetFightMode(string a_fightKey, GameModeBase a_gameMode)
        {
            // The constructor sets the parent mode and fight type. Key is assigned next because
            // the data manager used in LoadSavedData builds its storage keys from Key and
            // ParentMode.
            GrindFightMode l_fight = new GrindFightMode(a_gameMode);
            l_fight.Key = a_fightKey;
            l_fight.Name = GetDataForNode(m_basePath + a_fightKey + m_name);
            l_fight.Icon = GetDataForNode(m_basePath + a_fightKey + m_icon);
            l_fight.FightType = Utility.ParseEnum(eFightType.MAX, GetDataForNode(m_basePath + a_fightKey + m_type));
            l_fight.ArenaID = Utility.ParseEnum(eScene.MAX, GetDataForNode(m_basePath + a_fightKey + m_arenaId));
            l_fight.StarsToUnlock = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_reqStars));
            l_fight.ReqWranglerLevel = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_reqWrangler));
            l_fight.PreviousFight = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_previous_fight));
            l_fight.TotalTime = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_totalTime));
            l_fight.ZombieClass = Utility.ParseEnum(eZombieType.MAX, GetDataForNode(m_basePath + a_fightKey + m_zombieClass));
            l_fight.ZombieId = GetDataForNode(m_basePath + a_fightKey + m_zombieId);
            // The knuckles permission is read from XML, while ArmorOnly is always set to ANY with
            // no node behind it.
            l_fight.KnucklesOnly = Utility.ParseEnum(eFightEquipmentPermission.ANY, GetDataForNode(m_basePath + a_fightKey + m_knucklesOnly));
            l_fight.ArmorOnly = eFightEquipmentPermission.ANY;
            // Venom drain rate is the one value kept as a float. The time bonus is also parsed as
            // a float but stored as an int.
            l_fight.VenomDrainRate = Utility.ParseStrToFloat(GetDataForNode(m_basePath + a_fightKey + m_venomDrainRate));
            l_fight.ZombieBattleUse = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_zombieBattleUse));
            l_fight.WeaponBattleUse = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_weaponBattleUse));
            l_fight.ArmorBattleUse = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_armorBattleUse));
            l_fight.OpponentKey = GetDataForNode(m_basePath + a_fightKey + m_opponent);
            // Objective keys stay as raw text here and become dictionary entries only when
            // LoadObjectives runs.
            l_fight.ObjectiveKeys = GetDataForNode(m_basePath + a_fightKey + m_objectiveKeys);
            l_fight.RipBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_ripBonus));
            // The common_combo_bonus node feeds the MediumComboBonus property.
            l_fight.MediumComboBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_commonComboBonus));
            l_fight.ClassComboBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_classComboBonus));
            l_fight.ShortCinematicBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_shortCinematicBonus));
            l_fight.ProjectileBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_projectileBonus));
            l_fight.CinematicBiteBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_cinematicBiteBonus));
            l_fight.KnockDownBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_knockDownBonus));
            l_fight.BoostBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_boostBonus));
            l_fight.WeaponBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_weaponBonus));
            l_fight.ArmorBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_armorBonus));
            // The cast to int truncates toward zero, so "2.9" becomes 2. The wrangler reader
            // parses this node straight to int instead.
            l_fight.TimeBonus = (int)(Utility.ParseStrToFloat(GetDataForNode(m_basePath + a_fightKey + m_timeBonus)));
            // Win gold, silver, stars and XP overwrite the RewardOnWin values set by the
            // constructor; the lose reward receives only gold and silver.
            l_fight.RewardOnWin.CurrencyReward.GoldCoins = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_winCostGold));
            l_fight.RewardOnWin.CurrencyReward.SilverCoins = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_winCostSilver));
            l_fight.RewardOnWin.StarReward = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_starsOnWin));
            l_fight.RewardOnWin.XpReward = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_xpOnWin));
            l_fight.RewardOnLose.CurrencyReward.GoldCoins = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_loseCostGold));
            l_fight.RewardOnLose.CurrencyReward.SilverCoins = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_loseCostSilver));
            // Description and NPC key are kept as raw node text without parsing.
            l_fight.DescriptionText = GetDataForNode(m_basePath + a_fightKey + m_descText);
            l_fight.NPCKey = GetDataForNode(m_basePath + a_fightKey + m_npc_key);

            
            
            // Order matters: LoadSavedData must follow LoadObjectives, because saved objective
            // stars are fetched only for keys already in the collection.
            l_fight.LoadOpponentDefinition();
            l_fight.LoadObjectives();
            l_fight.LoadSavedData();

            return l_fight;
        }

        #endregion
    }
}
