/*
 * Menu state entered after a fight. Enter asks the achievement manager for recently earned
 * achievement keys. If there are any, it opens the unlock popup and makes MoveToResult the popup's
 * close callback; otherwise it calls MoveToResult at once. MoveToResult sends a tutorial fight
 * with more than one win to league selection, after restoring the equipped config, and everything
 * else to the result state.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementPopupState : GalneLin.UIStateBase
{
    /// <summary>
    /// True between Enter and Leave.
    /// </summary>
    public bool m_isAchievementState;

    public AchievementPopupState(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
        : base(a_stateNumber, a_stateName, a_sharedStateData)
    {        
        
    }

    ~AchievementPopupState()
    {
    }

    public override void Init()
    {
        base.Init();
    }

    public override void Enter()
    {
        base.Enter();
        m_isAchievementState = true;
        List<string> unlockedAchList = GetUnlockedAchievementList();
        if (unlockedAchList != null && unlockedAchList.Count > 0)
        {
            // Both casts assume the state's controller is a MainMenuUIController and that the
            // created popup is an AchievementUnlockPopupController.
            AchievementUnlockPopupController popup = (AchievementUnlockPopupController)((MainMenuUIController)m_uiController).PopupManager.CreatePop("AchievementUnlockedPopup", ePopupType.BYUSER, true);
            popup.PopulateUnlockedAchievements(unlockedAchList, (MainMenuUIController)m_uiController);
            // Assigned after the popup is filled. The popup calls it when its claim tween ends or
            // when it is closed.
            popup.OnPopupScreenClosed = MoveToResult;
        }
        else
            MoveToResult();
    }

    public override void Leave()
    {
        m_isAchievementState = false;
        base.Leave();
    }

    List<string> GetUnlockedAchievementList()
    {
        return GalneLin.GameManager.Instance.AchievementMgr.FetchRecentAchievements();
    }

    public void MoveToResult()
    {
        FightModeBase fightMode = GalneLin.GameManager.Instance.CurrentFightMode;
        // Needs two or more wins; a tutorial fight with one win still goes to RESULT.
        if (fightMode.FightType == eFightType.TUTORIAL_FIGHT && fightMode.FightWins > 1)
        {
            ((MainMenuUIController)m_uiController).MenuManager.SetEquippedZombieConfigBackOnTryOut();
            ((MainMenuUIController)m_uiController).StateMachine.ChangeState((uint)GalneLin.eMenuStates.LEAGUE_SELECTION);
        }
        else
            ((MainMenuUIController)m_uiController).StateMachine.ChangeState((uint)GalneLin.eMenuStates.RESULT);
    }
}
