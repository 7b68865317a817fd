using System.Collections.Generic;
using UnityEngine;
using Custom.UFE;
using GalneLin;

/// <summary>
/// The fights' secondary objectives (challenges). Init reads every objective definition from
/// XMLData/Objectives/SecondaryObjectives; for a fight, InitializeObjectivesForFight builds the
/// objective of the right category for each objective key of the fight. During the fight the
/// objectives listen to the players' event managers; at the point their end condition names
/// (game start, fight end, win, finishing move, win condition) the matching Calculate* method
/// checks them, and NO_CONDITION objectives pay out as soon as they are met. An objective pays its
/// reward, and wins its stars, only the first time it is completed.
/// </summary>
public class SecondaryObjectivesManager
{
    #region Attributes

    private const string OBJECTIVES_PATH = "XMLData/Objectives/SecondaryObjectives";

    /// <summary>
    /// The definitions read by Init, by objective key.
    /// </summary>
    private Dictionary<string, SecondaryObjective> m_definitions;

    private Dictionary<string, SecondaryObjective> m_collectionCurrentFightSecObj;
    private FightModeBase m_currentFightMode;
    private InGameEventManager m_player1InGameEvtMgr;
    private InGameEventManager m_player2InGameEvtMgr;

    #endregion

    #region Initialization

    public SecondaryObjectivesManager()
    {
        m_definitions = new Dictionary<string, SecondaryObjective>();
        m_collectionCurrentFightSecObj = new Dictionary<string, SecondaryObjective>();
    }

    ~SecondaryObjectivesManager()
    {
        m_definitions = null;
        m_collectionCurrentFightSecObj = null;
    }

    #endregion

    #region Properties

    /// <summary>
    /// The current fight's objectives by key; empty until a fight's objectives are built.
    /// </summary>
    public Dictionary<string, SecondaryObjective> CollectionCurrentFightSecObj
    {
        get { return m_collectionCurrentFightSecObj; }
    }

    public FightModeBase CurrentFightMode
    {
        get { return m_currentFightMode; }
    }

    public InGameEventManager Player1InGameEvtMgr
    {
        get { return m_player1InGameEvtMgr; }
        set { m_player1InGameEvtMgr = value; }
    }

    public InGameEventManager Player2InGameEvtMgr
    {
        get { return m_player2InGameEvtMgr; }
        set { m_player2InGameEvtMgr = value; }
    }

    #endregion

    #region Public_Functions

    /// <summary>
    /// Reads the objective definitions.
    /// </summary>
    public void Init()
    {
        m_definitions = new SecondaryObjectiveInfoReader(OBJECTIVES_PATH, eParserType.RESOURCE, true).GetAllDefinitions();
    }

    /// <summary>
    /// Builds a fresh objective for each objective key of the fight ("NULL" keys means none). An
    /// objective completed in an earlier attempt starts with its stars already earned, and one of
    /// a category no class checks is never met.
    /// </summary>
    public void InitializeObjectivesForFight(FightModeBase a_fight)
    {
        m_currentFightMode = a_fight;
        m_collectionCurrentFightSecObj = new Dictionary<string, SecondaryObjective>();
        if (a_fight.ObjectiveKeys == "NULL")
        {
            return;
        }

        foreach (KeyValuePair<string, int> l_pair in a_fight.ObjCollection)
        {
            SecondaryObjective l_definition;
            if (!m_definitions.TryGetValue(l_pair.Key, out l_definition))
            {
                Debug.LogError("Secondary objective not defined: " + l_pair.Key);
                continue;
            }

            SecondaryObjective l_objective = CreateObjective(l_definition.SecondaryObjCatID);
            CopyDefinition(l_definition, l_objective);
            l_objective.SecObjMgr = this;
            l_objective.SecObjRewardEarned = new Reward(0, 0, 0, l_pair.Value);
            l_objective.InitializeCounts();
            m_collectionCurrentFightSecObj.Add(l_pair.Key, l_objective);
        }
    }

    /// <summary>
    /// Attaches (true) or detaches (false) every objective of the fight to the event managers.
    /// </summary>
    public void RegisterFightObjectivesSpecificCallbacks(bool a_isToRegister)
    {
        foreach (KeyValuePair<string, SecondaryObjective> l_pair in m_collectionCurrentFightSecObj)
        {
            l_pair.Value.RegisterCallBacks(a_isToRegister);
        }
    }

    public void CalculateRewardGameInitObjectives()
    {
        CalculateRewardForEndCondition(eSecObjFightEndCondition.GAME_INIT);
    }

    public void CalculateRewardFightEndTypeSecondaryObjectives()
    {
        CalculateRewardForEndCondition(eSecObjFightEndCondition.COMPLETE);
    }

    public void CalculateRewardFightWinTypeSecondaryObjectives()
    {
        CalculateRewardForEndCondition(eSecObjFightEndCondition.WIN);
    }

    public void CalculateRewardFinishingMoveTypeObjectives()
    {
        CalculateRewardForEndCondition(eSecObjFightEndCondition.FINISHINGMOVE);
    }

    public void CalculateRewardWinConditionTypeObjectives()
    {
        CalculateRewardForEndCondition(eSecObjFightEndCondition.WINCONDITION);
    }

    /// <summary>
    /// A NO_CONDITION objective was completed for the first time during the fight: its reward goes
    /// to the player at once (the result calculation then leaves it out) and the player is told
    /// with a challenge notification.
    /// </summary>
    public void CalculateRewardNoConditionObjectives(SecondaryObjective a_objective)
    {
        EarnFirstTimeReward(a_objective);
        a_objective.IsRewardAddedBeforeResultCalculation = true;
        GameManager.Instance.UpdateResultInPlayerProfileForSpecificChallenges(a_objective);
        m_player1InGameEvtMgr.MyController.LvlController.ChallengeNotifMgr.Enqueue(I2.Loc.ScriptLocalization.Get(a_objective.TextKeyID));
    }

    #endregion

    #region Private_Functions

    /// <summary>
    /// Checks every objective with this end condition; one completed for the first time earns its
    /// reward, which the result calculation adds up.
    /// </summary>
    private void CalculateRewardForEndCondition(eSecObjFightEndCondition a_condition)
    {
        foreach (KeyValuePair<string, SecondaryObjective> l_pair in m_collectionCurrentFightSecObj)
        {
            SecondaryObjective l_objective = l_pair.Value;
            if (l_objective.SecObjFightEndCondition != a_condition)
            {
                continue;
            }

            l_objective.CheckForObjectiveConditionCompletion();
            if (l_objective.IsFirstTimeAchievedThisAttempt)
            {
                EarnFirstTimeReward(l_objective);
            }
        }
    }

    /// <summary>
    /// The objective's whole reward is earned, and its stars are saved for the fight.
    /// </summary>
    private void EarnFirstTimeReward(SecondaryObjective a_objective)
    {
        a_objective.SecObjRewardEarned = new Reward(a_objective.SecObjRewardAvailable);
        m_currentFightMode.SaveSpecificObjectiveStars(a_objective.SecondaryObjStrID, a_objective.SecObjRewardAvailable.StarReward);
    }

    /// <summary>
    /// The objective class that checks the category; a plain SecondaryObjective, never met, for a
    /// category no class checks.
    /// </summary>
    private static SecondaryObjective CreateObjective(eSecondaryObjectiveCategoryID a_category)
    {
        switch (a_category)
        {
            case eSecondaryObjectiveCategoryID.DO_NOT_USE_LEFT_SWIPES:
            case eSecondaryObjectiveCategoryID.DO_NOT_USE_DOWN_SWIPES:
            case eSecondaryObjectiveCategoryID.DO_NOT_USE_TAPS:
            case eSecondaryObjectiveCategoryID.USE_ONLY_RIGHT_SWIPES:
                return new SecObjCatAttackInputObjectives(a_category);
            case eSecondaryObjectiveCategoryID.COUNT_BITES_X:
            case eSecondaryObjectiveCategoryID.DO_NOT_USE_BITE:
                return new SecObjCatBites(a_category);
            case eSecondaryObjectiveCategoryID.BLOCK_ALL_PROJECTILES:
                return new SecObjCatBlockAllProjectiles(a_category);
            case eSecondaryObjectiveCategoryID.COUNT_BLOCKS_X:
            case eSecondaryObjectiveCategoryID.DO_NOT_USE_BLOCKING:
                return new SecObjCatBlocks(a_category);
            case eSecondaryObjectiveCategoryID.COUNT_TOTAL_CLASS_COMBOS_X:
            case eSecondaryObjectiveCategoryID.DO_NOT_USE_CLASS_COMBOS:
                return new SecObjCatClassComboAttacks(a_category);
            case eSecondaryObjectiveCategoryID.COUNT_CONSECUTIVE_HITS_X:
                return new SecObjCatCountConsecutiveHitsX(a_category);
            case eSecondaryObjectiveCategoryID.COUNT_HEAVY_COMBOS_X:
                return new SecObjCatCountHeavyComboAttacksX(a_category);
            case eSecondaryObjectiveCategoryID.CHECK_CHALLENGES_LIST:
                return new SecObjCatCheckChallengesList(a_category);
            case eSecondaryObjectiveCategoryID.CHECK_CONTROL_LIST:
                return new SecObjCatCheckControlList(a_category);
            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_CINEMATIC_BITE:
            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_PROJECTILE_COMBO:
            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_KNOCKDOWN_OPPONENT:
            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_MEDIUM_ATTACK:
            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_CLASS_COMBO:
            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_SP1:
            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_SP2:
            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_SP3:
            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_SPECIAL:
                return new SecObjCatFinishingMoves(a_category);
            case eSecondaryObjectiveCategoryID.PASSIVE_USE_HEALTHVENOM_X:
            case eSecondaryObjectiveCategoryID.PASSIVE_USE_SPVENOM_X:
            case eSecondaryObjectiveCategoryID.PASSIVE_USE_RAGE_X:
                return new SecObjCatPassiveAbilities(a_category);
            case eSecondaryObjectiveCategoryID.PERFORM_SP:
            case eSecondaryObjectiveCategoryID.PERFORM_SP1:
            case eSecondaryObjectiveCategoryID.PERFORM_SP2:
            case eSecondaryObjectiveCategoryID.PERFORM_SP3:
            case eSecondaryObjectiveCategoryID.PERFORM_SP_X:
            case eSecondaryObjectiveCategoryID.PERFORM_SP1_X:
            case eSecondaryObjectiveCategoryID.PERFORM_SP2_X:
            case eSecondaryObjectiveCategoryID.PERFORM_SP3_X:
            case eSecondaryObjectiveCategoryID.PERFORM_RIP:
                return new SecObjCatPerformSpecial(a_category);
            case eSecondaryObjectiveCategoryID.PERFORM_ZOMBIE_COMBO_X:
                return new SecObjCatPerformZombieComboX(a_category);
            case eSecondaryObjectiveCategoryID.COUNT_PROJECTILES_X:
            case eSecondaryObjectiveCategoryID.DO_NOT_USE_PROJECTILE:
                return new SecObjCatProjectiles(a_category);
            case eSecondaryObjectiveCategoryID.GUAGE_DO_NOT_FILL_SP1:
            case eSecondaryObjectiveCategoryID.GUAGE_DO_NOT_FILL_SP2:
            case eSecondaryObjectiveCategoryID.GUAGE_DO_NOT_FILL_SP3:
                return new SecObjCatSpGuageFilling(a_category);
            case eSecondaryObjectiveCategoryID.PERFORM_TAUNT:
                return new SecObjCatTaunt(a_category);
            case eSecondaryObjectiveCategoryID.WIN_FIGHT_X:
                return new SecObjCatWinFight(a_category);
            case eSecondaryObjectiveCategoryID.WIN_HEALTH_X:
                return new SecObjCatWinHealth(a_category);
            case eSecondaryObjectiveCategoryID.WIN_TIME_X:
                return new SecObjCatWinTime(a_category);
            default:
                return new SecondaryObjective(a_category);
        }
    }

    private static void CopyDefinition(SecondaryObjective a_definition, SecondaryObjective a_objective)
    {
        a_objective.SecondaryObjStrID = a_definition.SecondaryObjStrID;
        a_objective.SecObjFightEndCondition = a_definition.SecObjFightEndCondition;
        a_objective.FloatParam = a_definition.FloatParam;
        a_objective.IntParam = a_definition.IntParam;
        a_objective.AnimMoveParam = a_definition.AnimMoveParam;
        a_objective.ZombieClass = a_definition.ZombieClass;
        a_objective.ZombieStrID = a_definition.ZombieStrID;
        a_objective.WeaponStrID = a_definition.WeaponStrID;
        a_objective.WpUpgradeID = a_definition.WpUpgradeID;
        a_objective.ArmorStrID = a_definition.ArmorStrID;
        a_objective.ArmorUpgradeID = a_definition.ArmorUpgradeID;
        a_objective.TextKeyID = a_definition.TextKeyID;
        a_objective.SecObjRewardAvailable = new Reward(a_definition.SecObjRewardAvailable);
    }

    #endregion

    #region Reader

    /// <summary>
    /// Reads the definitions: one node per objective key under root, holding category,
    /// end_condition, float_param, int_param, anim_move, zombie_class, zombie_id, weapon_id,
    /// weapon_upgrade, armor_id, armor_upgrade, text_key and reward/{silver, gold, xp, stars}.
    /// "NULL" (or MAX for the class, LAST for the move) means the condition does not apply.
    /// </summary>
    private class SecondaryObjectiveInfoReader : XMLReaderBase
    {
        private const string m_root = "root/";
        private const string m_category = "/category";
        private const string m_endCondition = "/end_condition";
        private const string m_floatParam = "/float_param";
        private const string m_intParam = "/int_param";
        private const string m_animMove = "/anim_move";
        private const string m_zombieClass = "/zombie_class";
        private const string m_zombieId = "/zombie_id";
        private const string m_weaponId = "/weapon_id";
        private const string m_weaponUpgrade = "/weapon_upgrade";
        private const string m_armorId = "/armor_id";
        private const string m_armorUpgrade = "/armor_upgrade";
        private const string m_textKey = "/text_key";
        private const string m_rewardSilver = "/reward/silver";
        private const string m_rewardGold = "/reward/gold";
        private const string m_rewardXp = "/reward/xp";
        private const string m_rewardStars = "/reward/stars";

        public SecondaryObjectiveInfoReader(string a_path, eParserType a_resourceType, bool a_shouldCheckResources)
            : base(a_path, a_resourceType, a_shouldCheckResources, false)
        {
        }

        public Dictionary<string, SecondaryObjective> GetAllDefinitions()
        {
            Dictionary<string, SecondaryObjective> l_definitions = new Dictionary<string, SecondaryObjective>();
            List<string> l_keys = GetAllChildrenNodeNamesList("root");
            for (int i = 0; i < l_keys.Count; i++)
            {
                l_definitions[l_keys[i]] = GetDefinition(l_keys[i]);
            }
            return l_definitions;
        }

        private SecondaryObjective GetDefinition(string a_key)
        {
            string l_path = m_root + a_key;
            SecondaryObjective l_definition = new SecondaryObjective(Utility.ParseEnum(eSecondaryObjectiveCategoryID.MAX, GetDataForNode(l_path + m_category)));
            l_definition.SecondaryObjStrID = a_key;
            l_definition.SecObjFightEndCondition = Utility.ParseEnum(eSecObjFightEndCondition.COMPLETE, GetDataForNode(l_path + m_endCondition));
            l_definition.FloatParam = Utility.ParseStrToFloat(GetDataForNode(l_path + m_floatParam));
            l_definition.IntParam = Utility.ParseStrToInt(GetDataForNode(l_path + m_intParam), -1);
            l_definition.AnimMoveParam = Utility.ParseEnum(eAnimationMovesState.LAST, GetDataForNode(l_path + m_animMove));
            l_definition.ZombieClass = Utility.ParseEnum(eZombieType.MAX, GetDataForNode(l_path + m_zombieClass));
            l_definition.ZombieStrID = GetDataForNode(l_path + m_zombieId);
            l_definition.WeaponStrID = GetDataForNode(l_path + m_weaponId);
            l_definition.WpUpgradeID = GetDataForNode(l_path + m_weaponUpgrade);
            l_definition.ArmorStrID = GetDataForNode(l_path + m_armorId);
            l_definition.ArmorUpgradeID = GetDataForNode(l_path + m_armorUpgrade);
            l_definition.TextKeyID = GetDataForNode(l_path + m_textKey);
            l_definition.SecObjRewardAvailable = new Reward(
                Utility.ParseStrToInt(GetDataForNode(l_path + m_rewardSilver), 0),
                Utility.ParseStrToInt(GetDataForNode(l_path + m_rewardGold), 0),
                Utility.ParseStrToInt(GetDataForNode(l_path + m_rewardXp), 0),
                Utility.ParseStrToInt(GetDataForNode(l_path + m_rewardStars), 0));
            return l_definition;
        }
    }

    #endregion
}
