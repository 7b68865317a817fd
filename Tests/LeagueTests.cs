using System.Collections.Generic;
using GalneLin;
using UnityEngine;
using Xunit;

/// <summary>League and fight locks.</summary>
public class LeagueTests
{
    [Fact]
    public void OnAFreshProfileOnlyTheFirstFightIsOpenAndWinningItOpensTheNextOnTheLeagueScreen()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            List<GameModeBase> leagues = session.Game.CurrentGameModeManager.ModeList;
            List<FightModeBase> fights = leagues[0].AllFights;
            Assert.False(leagues[0].IsLocked);
            Assert.True(leagues[1].IsLocked);
            Assert.False(fights[0].IsLocked);
            Assert.True(fights[1].IsLocked);
            Assert.True(fights[2].IsLocked);

            // The tutorial fight won, recorded as the tutorial mode records it at its end.
            session.Game.CurrentGameMode.CurrentFight = fights[0];
            fights[0].MamageFightEndStats();
            fights[0].ManageFightWinStats();
            session.Game.CurrentGameMode.GetNextFight().CanBeUnLocked = true;
            fights[0].SaveFightStats();
            Assert.True(fights[1].IsLocked);

            // The menu opening on the league screen opens what the win made unlockable, and only that.
            MenuScene.Build();
            session.Frames(30);
            Assert.False(fights[1].IsLocked);
            Assert.True(fights[2].IsLocked);
            Assert.True(leagues[1].IsLocked);
        }
    }

    [Fact]
    public void WinningTheFightAGrindFightNamesOpensItOnTheLeagueScreenAndItsWinIsSavedInItsOwnData()
    {
        string folder = GameSession.NewDataFolder();
        using (GameSession first = new GameSession(folder))
        {
            FightScene fight = FightTests.StartFight(first, "fight_1");
            Assert.True(first.Game.CurrentGameMode.GrindFights[0].IsLocked);
            FightTests.KnockOutAndRipOff(fight, true);
            Assert.True(fight.RunUntil(() => fight.State == eInGameStates.RESULT_SCREEN));
            fight.Frames(5);
            Assert.True(first.Game.ScoreMgr.IsWin);
            EngineLoop.ApplicationPause(true);
        }
        // The opening is saved: the next launch's league screen opens the grind fight.
        using (GameSession second = new GameSession(folder))
        {
            GrindFightMode grind = (GrindFightMode)second.Game.CurrentGameModeManager.ModeList[0].GrindFights[0];
            Assert.True(grind.IsLocked);
            LeagueSelectionScreen screen = MenuScene.Build().Screen<LeagueSelectionHandler>().GetComponent<LeagueSelectionScreen>();
            second.Frames(60);
            Assert.False(grind.IsLocked);
            Assert.False(Scene.Get<GameObject>(screen.CurrentLeague.GrindFightsInLeague[0], "m_lockIcon").activeSelf);

            // Played and won, it counts in its own data and not in the league fight's.
            FightScene fight = FightTests.StartFight(second, "grind_1");
            Assert.IsType<InGameGrindFightMode>(fight.Mode);
            FightTests.KnockOutAndRipOff(fight, true);
            Assert.True(fight.RunUntil(() => fight.State == eInGameStates.RESULT_SCREEN));
            Assert.True(second.Game.ScoreMgr.IsWin);
            GrindFightModeDataManager saved = new GrindFightModeDataManager(grind);
            Assert.True(saved.GetFinishedStatus());
            Assert.Equal(1, saved.GetWinStatus());
            Assert.Equal(1, second.Game.CurrentGameMode.AllFights[1].FightWins);
        }
    }

    [Fact]
    public void AWranglerFightOpensItsInvitationWhoseFightStartsOnlyAtItsWranglerLevel()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            MenuScene menu = FightTests.ReturningPlayer(session);
            session.Frames(30);
            LeagueSelectionScreen screen = menu.Screen<LeagueSelectionHandler>().GetComponent<LeagueSelectionScreen>();
            FightModeBase wrangler = session.Game.CurrentGameMode.WranglerFights[0];
            Assert.False(wrangler.IsLocked);
            GameObject icon = screen.CurrentLeague.WranglerFightsInLeague[0].gameObject;

            // Below its level the invitation shows the lock message and has no Fight button.
            Assert.True(wrangler.ReqWranglerLevel > session.Game.PlayerProfile.WranglerInfo.WranglerLevel);
            Assert.True(Scene.Press(icon));
            WranglerInvitePopupController invite = Assert.IsType<WranglerInvitePopupController>(menu.Menu.PopupManager.CurrentPopup);
            UILabel lockMessage = Scene.Get<UILabel>(invite, "m_labLockMsg");
            Assert.True(lockMessage.gameObject.activeSelf);
            Assert.Equal(string.Format(I2.Loc.ScriptLocalization.Get("KEY_WRANGLER_FIGHT_LOCK_MSG"), wrangler.ReqWranglerLevel), lockMessage.text);
            Assert.False(Scene.Press(Scene.Get<UIButton>(invite, "m_btnPlay").gameObject));
            invite.Close();
            Assert.NotEqual(eMenuStates.PRE_FIGHT, menu.Menu.MenuManager.StateMachine.CurrentState);

            // At its level the Fight button goes on to the pre-fight screen.
            PlayerProfile.XpHolder xp = session.Game.PlayerProfile.XpInfo;
            xp.IncrementXP(xp.XPStep);
            Assert.Equal(wrangler.ReqWranglerLevel, (int)session.Game.PlayerProfile.WranglerInfo.WranglerLevel);
            Assert.True(Scene.Press(icon));
            invite = Assert.IsType<WranglerInvitePopupController>(menu.Menu.PopupManager.CurrentPopup);
            Assert.False(Scene.Get<UILabel>(invite, "m_labLockMsg").gameObject.activeSelf);
            Assert.True(Scene.Press(Scene.Get<UIButton>(invite, "m_btnPlay").gameObject));
            Assert.Equal(eMenuStates.PRE_FIGHT, menu.Menu.MenuManager.StateMachine.CurrentState);
            Assert.Same(wrangler, session.Game.CurrentFightMode);

            Random.seed = 7;
            menu.Menu.MenuManager.MoveToIngameFight();
            FightScene fight = FightScene.Enter(session);
            Assert.IsType<InGameWranglerMode>(fight.Mode);
            FightTests.KnockOutAndRipOff(fight, true);
            Assert.True(fight.RunUntil(() => fight.State == eInGameStates.RESULT_SCREEN));
            Assert.True(wrangler.IsFinished);
        }
    }
}
