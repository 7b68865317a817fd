/*
 * Builds a FightMode for one fight key by reading text nodes at paths "root/<fightKey>/<field>"
 * from a document handled by the base XMLReaderBase. The text is parsed into enums, ints and
 * floats through Utility helpers. After every field is filled, the FightMode loads its objectives,
 * opponent definition and saved data. Each call returns a fresh FightMode.
 */
using UnityEngine;
using GalneLin;

[System.Serializable]
public class FightInfoReader : XMLReaderBase
{
    /// <summary>
    /// Every node path is this prefix, then the fight key, then one of the suffixes below, all of
    /// which start with a slash. For example, fight "fight_4" and m_name give "root/fight_4/name".
    /// </summary>
    string m_basePath = "root/";
    string m_name = "/name";
    string m_icon = "/icon";
    string m_type = "/type";
    string m_arenaId = "/arena_id";
    string m_reqStars = "/req_stars";
    string m_reqWrangler = "/req_wrangler";
    string m_previous_fight = "/previous_fight";
    string m_totalTime = "/total_time";
    string m_zombieClass = "/zombie_class";
    string m_zombieId = "/zombie_id";
    string m_knucklesOnly = "/knuckles_only";
    string m_venomDrainRate = "/venom_drain_rate";
    string m_zombieBattleUse = "/zombie_battle_use";
    string m_weaponBattleUse = "/weapon_battle_use";
    string m_armorBattleUse = "/armor_battle_use";
    string m_opponent = "/opponent";
    string m_objectiveKeys = "/objectives";
    string m_xpOnWin = "/win_xp";
    string m_starsOnWin = "/win_stars";
    string m_ripBonus = "/rip_bonus";
    string m_commonComboBonus = "/common_combo_bonus";
    string m_classComboBonus = "/class_combo_bonus";
    string m_shortCinematicBonus = "/short_cinematic_bonus";
    string m_projectileBonus = "/projectile_bonus";
    string m_cinematicBiteBonus = "/cinematic_bite_bonus";
    string m_knockDownBonus = "/knockdown_bonus";
    string m_boostBonus = "/boost_bonus";
    string m_weaponBonus = "/weapon_bonus";
    string m_armorBonus = "/armor_bonus";
    string m_timeBonus = "/time_bonus";
    /// <summary>
    /// These four paths reach one level deeper, for example "root/&lt;key&gt;/win_cost/gold".
    /// </summary>
    string m_winCostGold = "/win_cost/gold";
    string m_winCostSilver = "/win_cost/silver";
    string m_loseCostGold = "/lose_cost/gold";
    string m_loseCostSilver = "/lose_cost/silver";
    string m_descText = "/description_text";
    string m_npc_key = "/npc_key";
    string m_reqSunShine = "/req_sunshine";
    /// <summary>
    /// Despite the field name, the node read here is "/req_bonus". Its value goes to SunshineBonus.
    /// </summary>
    string m_bonus_sunshine = "/req_bonus";

    public FightInfoReader( string a_path, eParserType a_resourceType, bool a_shouldCheckLocal, bool a_isFileEncrypted = false)
        : base(a_path, a_resourceType, a_shouldCheckLocal, false)
    {

    }
    
    ~FightInfoReader()
    {

    }


    public FightMode GetFightMode(string a_fightKey, GameModeBase a_gameMode)
    {
        FightMode retFightMode = new FightMode(a_gameMode);

        retFightMode.Key = a_fightKey;

        retFightMode.Name = GetDataForNode(m_basePath + a_fightKey + m_name);
        retFightMode.Icon = GetDataForNode(m_basePath + a_fightKey + m_icon);
        // Enum fields pass MAX as the default member; KnucklesOnly passes ANY instead. Int fields
        // pass 0 as their default.
        retFightMode.FightType = Utility.ParseEnum<eFightType>(eFightType.MAX, GetDataForNode(m_basePath + a_fightKey + m_type));            
        retFightMode.ArenaID = Utility.ParseEnum<eScene>(eScene.MAX, GetDataForNode(m_basePath + a_fightKey + m_arenaId));
        retFightMode.StarsToUnlock = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_reqStars), 0);
        retFightMode.ReqWranglerLevel = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_reqWrangler), 0);
        retFightMode.PreviousFight = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_previous_fight), 0);
        retFightMode.TotalTime = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_totalTime), 0);
        retFightMode.ZombieClass = Utility.ParseEnum<eZombieType>(eZombieType.MAX, GetDataForNode(m_basePath + a_fightKey + m_zombieClass));
        retFightMode.ZombieId = GetDataForNode(m_basePath + a_fightKey + m_zombieId);
        retFightMode.KnucklesOnly = Utility.ParseEnum<eFightEquipmentPermission>(eFightEquipmentPermission.ANY, GetDataForNode(m_basePath + a_fightKey + m_knucklesOnly));
        // ArmorOnly has no node path and is always ANY.
        retFightMode.ArmorOnly = eFightEquipmentPermission.ANY;
        // This is the only float field, and unlike the int fields it passes no explicit default.
        retFightMode.VenomDrainRate = Utility.ParseStrToFloat(GetDataForNode(m_basePath + a_fightKey + m_venomDrainRate));
        retFightMode.ZombieBattleUse = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_zombieBattleUse), 0);
        retFightMode.WeaponBattleUse = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_weaponBattleUse), 0);
        retFightMode.ArmorBattleUse = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_armorBattleUse), 0);
        retFightMode.OpponentKey = GetDataForNode(m_basePath + a_fightKey + m_opponent);
        retFightMode.ObjectiveKeys = GetDataForNode(m_basePath + a_fightKey + m_objectiveKeys);
        retFightMode.SunshineBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_bonus_sunshine), 0);
        retFightMode.ReqSunShine = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_reqSunShine), 0);
        retFightMode.RipBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_ripBonus), 0);
        // The "common_combo_bonus" node fills MediumComboBonus.
        retFightMode.MediumComboBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_commonComboBonus), 0);
        retFightMode.ClassComboBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_classComboBonus), 0);
        retFightMode.ShortCinematicBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_shortCinematicBonus), 0);
        retFightMode.ProjectileBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_projectileBonus), 0);
        retFightMode.CinematicBiteBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_cinematicBiteBonus), 0);
        retFightMode.KnockDownBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_knockDownBonus), 0);
        retFightMode.BoostBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_boostBonus), 0);
        retFightMode.WeaponBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_weaponBonus), 0);
        retFightMode.ArmorBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_armorBonus), 0);
        retFightMode.TimeBonus = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_timeBonus), 0);
        // These writes go through RewardOnWin.CurrencyReward and RewardOnLose.CurrencyReward, so
        // they rely on the FightMode constructor having created those objects.
        retFightMode.RewardOnWin.CurrencyReward.GoldCoins = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_winCostGold), 0);
        retFightMode.RewardOnWin.CurrencyReward.SilverCoins = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_winCostSilver), 0);
        retFightMode.RewardOnWin.StarReward = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_starsOnWin), 0);
        retFightMode.RewardOnWin.XpReward = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_xpOnWin), 0);
        // The lose path reads only gold and silver; stars and XP are read for a win only.
        retFightMode.RewardOnLose.CurrencyReward.GoldCoins = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_loseCostGold), 0);
        retFightMode.RewardOnLose.CurrencyReward.SilverCoins = Utility.ParseStrToInt(GetDataForNode(m_basePath + a_fightKey + m_loseCostSilver), 0);
        retFightMode.DescriptionText = GetDataForNode(m_basePath + a_fightKey + m_descText);
        retFightMode.NPCKey = GetDataForNode(m_basePath + a_fightKey + m_npc_key);
        
        // Added separate mechanism for allowing tryout against only fight 4 and fight 6, just in case if times are short and we cant get level editor ready with try out button this will help to quickly disable tryout all together
        if (a_fightKey == "fight_4" || a_fightKey == "fight_6")
        {
            // String == is an ordinal, case-sensitive match, so only these two exact keys get
            // tryout.
            retFightMode.IsTryOutEnable = true;
        }
        else
        {
            retFightMode.IsTryOutEnable = false;
        }
        // These three loads run only after every field above is set.
        retFightMode.LoadObjectives();
        retFightMode.LoadOpponentDefinition();
        retFightMode.LoadSavedData();
        
        return retFightMode;
    }
}
