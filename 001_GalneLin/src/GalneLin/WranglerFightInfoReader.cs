/*
 * Builds a WranglerFightMode from one keyed entry of an XML document read through XMLReaderBase,
 * using the same node suffixes as the grind reader. GetFightMode joins "root/", the fight key and
 * each suffix into a node path and parses the node text into the matching property. It then loads
 * objectives, the opponent definition and saved progress, in that order. Unlike the grind reader,
 * it parses the time bonus straight to int, trims the win currency text before parsing and loads
 * objectives before the opponent definition.
 */
using GalneLin;
using GalneLin.BoardItems;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace GalneLin
{
    public class WranglerFightInfoReader : XMLReaderBase
    {
        #region Fields

        /// <summary>
        /// Every path starts here, so key "w1" with /arena_id gives "root/w1/arena_id".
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
        /// These reach child nodes, for example "root/w1/lose_cost/silver". The win_cost values
        /// feed RewardOnWin currency and the lose_cost values feed RewardOnLose currency.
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
        /// Arguments pass straight to XMLReaderBase, and encryption defaults to false.
        /// </summary>
        public WranglerFightInfoReader(string a_path,
                           eParserType a_resourceType,
                           bool a_shouldCheckResources,
                           bool a_isFileEncrypted = false)
            : base(a_path, a_resourceType, a_shouldCheckResources, a_isFileEncrypted)
        { }

        #endregion

        #region Destructors


        ~WranglerFightInfoReader()
        { }


        /// <summary>
        /// Returns a new instance on every call; nothing is cached between calls for the same key.
        /// </summary>
        public WranglerFightMode GetFightMode(string a_fightKey, GameModeBase a_gameMode)
        {
            WranglerFightMode l_fight = new WranglerFightMode(a_gameMode);
            // Key is set first, ahead of every node read and the load calls at the end.
            l_fight.Key = a_fightKey;
            l_fight.Name = GetDataForNode(m_basePath + a_fightKey + m_name);
            l_fight.Icon = GetDataForNode(m_basePath + a_fightKey + m_icon);
            l_fight.FightType = Utility.ParseEnum(eFightType.MAX, GetDataForNode(m_basePath + a_fightKey + m_type));
            l_fight.ArenaID = Utility.ParseEnum(eScene.MAX, GetDataForNode(m_basePath + a_fightKey + m_arenaId));
            // Required stars, wrangler level, previous fight and total time are each parsed as
            // integers.
            l_fight.StarsToUnlock = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_reqStars));
            l_fight.ReqWranglerLevel = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_reqWrangler));
            l_fight.PreviousFight = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_previous_fight));
            l_fight.TotalTime = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_totalTime));
            l_fight.ZombieClass = Utility.ParseEnum(eZombieType.MAX, GetDataForNode(m_basePath + a_fightKey + m_zombieClass));
            l_fight.ZombieId = GetDataForNode(m_basePath + a_fightKey + m_zombieId);
            // Only the knuckles permission comes from XML; ArmorOnly is always ANY here.
            l_fight.KnucklesOnly = Utility.ParseEnum(eFightEquipmentPermission.ANY, GetDataForNode(m_basePath + a_fightKey + m_knucklesOnly));
            l_fight.ArmorOnly = eFightEquipmentPermission.ANY;
            // Venom drain rate is the only value parsed as a float in this method.
            l_fight.VenomDrainRate = Utility.ParseStrToFloat(GetDataForNode(m_basePath + a_fightKey + m_venomDrainRate));
            l_fight.ZombieBattleUse = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_zombieBattleUse));
            l_fight.WeaponBattleUse = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_weaponBattleUse));
            l_fight.ArmorBattleUse = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_armorBattleUse));
            l_fight.OpponentKey = GetDataForNode(m_basePath + a_fightKey + m_opponent);
            l_fight.ObjectiveKeys = GetDataForNode(m_basePath + a_fightKey + m_objectiveKeys);
            l_fight.RipBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_ripBonus));
            // The common_combo_bonus node feeds MediumComboBonus.
            l_fight.MediumComboBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_commonComboBonus));
            l_fight.ClassComboBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_classComboBonus));
            l_fight.ShortCinematicBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_shortCinematicBonus));
            l_fight.ProjectileBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_projectileBonus));
            l_fight.CinematicBiteBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_cinematicBiteBonus));
            l_fight.KnockDownBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_knockDownBonus));
            l_fight.BoostBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_boostBonus));
            l_fight.WeaponBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_weaponBonus));
            l_fight.ArmorBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_armorBonus));
            // Parsed directly as an int, whereas the grind reader parses this node as a float and
            // truncates it.
            l_fight.TimeBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_timeBonus));
            // Only the two win currency strings are trimmed before parsing; every other numeric
            // node goes to the parser as read.
            l_fight.RewardOnWin.CurrencyReward.GoldCoins = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_winCostGold).Trim());
            l_fight.RewardOnWin.CurrencyReward.SilverCoins = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_winCostSilver).Trim());
            // Star and XP rewards apply to the win reward only; the lose reward receives just gold
            // and silver.
            l_fight.RewardOnWin.StarReward = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_starsOnWin));
            l_fight.RewardOnWin.XpReward = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_xpOnWin));
            l_fight.RewardOnLose.CurrencyReward.GoldCoins = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_loseCostGold));
            l_fight.RewardOnLose.CurrencyReward.SilverCoins = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_loseCostSilver));
            // Description and NPC key are stored as raw text.
            l_fight.DescriptionText = GetDataForNode(m_basePath + a_fightKey + m_descText);
            l_fight.NPCKey = GetDataForNode(m_basePath + a_fightKey + m_npc_key);
            // Objectives load before the opponent definition here, the reverse of the grind
            // reader. Saved progress loads last, so stored values land on a fully configured
            // fight.
            l_fight.LoadObjectives();
            l_fight.LoadOpponentDefinition();
            l_fight.LoadSavedData();
            return l_fight;
        }

        #endregion
    }
}
