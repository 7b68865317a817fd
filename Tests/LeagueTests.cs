/*
 * Checks league and fight locks as the profile and the menu see them. In these tests an unlock
 * happens in two steps. First, a win or an unlock call marks a fight or crown and saves it. Then
 * the league screen, once the menu is built and has run some frames, actually opens it. Tests that
 * carry data to a relaunch share a data folder and pause the engine loop before closing the first
 * session.
 */
using System.Collections.Generic;
using System.Linq;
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
            // These calls record the fight's end, its win and its save in the order the tutorial
            // mode uses. CanBeUnLocked only marks the next fight, so fights[1] stays locked after
            // the save.
            fights[0].MamageFightEndStats();
            fights[0].ManageFightWinStats();
            session.Game.CurrentGameMode.GetNextFight().CanBeUnLocked = true;
            fights[0].SaveFightStats();
            Assert.True(fights[1].IsLocked);

            // The menu opening on the league screen opens what the win made unlockable, and only that.
            MenuScene.Build();
            // Thirty frames give the league screen time to apply the pending unlock. The second
            // fight opens, while the third fight and the second league stay locked.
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
            // StartFight and KnockOutAndRipOff from FightTests play fight_1 to a win. The first
            // grind fight is still locked when the fight begins.
            FightScene fight = FightTests.StartFight(first, "fight_1");
            Assert.True(first.Game.CurrentGameMode.GrindFights[0].IsLocked);
            FightTests.KnockOutAndRipOff(fight, true);
            Assert.True(fight.RunUntil(() => fight.State == eInGameStates.RESULT_SCREEN));
            fight.Frames(5);
            Assert.True(first.Game.ScoreMgr.IsWin);
            // The pause event comes before the session closes, letting the game save as it does
            // when the app is paused.
            EngineLoop.ApplicationPause(true);
        }
        // The opening is saved: the next launch's league screen opens the grind fight.
        using (GameSession second = new GameSession(folder))
        {
            GrindFightMode grind = (GrindFightMode)second.Game.CurrentGameModeManager.ModeList[0].GrindFights[0];
            // Loaded from saved data, the grind fight is still locked. Building the league screen
            // and running 60 frames opens it and hides its lock icon on the map.
            Assert.True(grind.IsLocked);
            LeagueSelectionScreen screen = MenuScene.Build().Screen<LeagueSelectionHandler>().GetComponent<LeagueSelectionScreen>();
            second.Frames(60);
            Assert.False(grind.IsLocked);
            Assert.False(Scene.Get<GameObject>(screen.CurrentLeague.GrindFightsInLeague[0], "m_lockIcon").activeSelf);

            // Played and won, it counts in its own data and not in the league fight's.
            FightScene fight = FightTests.StartFight(second, "grind_1");
            // A grind fight runs in its own in-game mode.
            Assert.IsType<InGameGrindFightMode>(fight.Mode);
            FightTests.KnockOutAndRipOff(fight, true);
            Assert.True(fight.RunUntil(() => fight.State == eInGameStates.RESULT_SCREEN));
            Assert.True(second.Game.ScoreMgr.IsWin);
            // A new data manager on the grind mode reads its saved record: finished, with one win.
            GrindFightModeDataManager saved = new GrindFightModeDataManager(grind);
            Assert.True(saved.GetFinishedStatus());
            Assert.Equal(1, saved.GetWinStatus());
            // The league fight at AllFights[1] keeps the single win it already had, so the grind
            // win was not added to it.
            Assert.Equal(1, second.Game.CurrentGameMode.AllFights[1].FightWins);
        }
    }

    [Fact]
    public void AWranglerFightOpensItsInvitationWhoseFightStartsOnlyAtItsWranglerLevel()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            // ReturningPlayer sets up the menu for this session. Its first wrangler fight is
            // unlocked but, as the next assert shows, needs a higher wrangler level than the
            // player has.
            MenuScene menu = FightTests.ReturningPlayer(session);
            session.Frames(30);
            LeagueSelectionScreen screen = menu.Screen<LeagueSelectionHandler>().GetComponent<LeagueSelectionScreen>();
            FightModeBase wrangler = session.Game.CurrentGameMode.WranglerFights[0];
            Assert.False(wrangler.IsLocked);
            GameObject icon = screen.CurrentLeague.WranglerFightsInLeague[0].gameObject;

            // Below its level the invitation shows the lock message and has no Fight button.
            Assert.True(wrangler.ReqWranglerLevel > session.Game.PlayerProfile.WranglerInfo.WranglerLevel);
            // Scene.Press returns whether the press was taken. The icon opens the invitation
            // popup.
            Assert.True(Scene.Press(icon));
            WranglerInvitePopupController invite = Assert.IsType<WranglerInvitePopupController>(menu.Menu.PopupManager.CurrentPopup);
            UILabel lockMessage = Scene.Get<UILabel>(invite, "m_labLockMsg");
            Assert.True(lockMessage.gameObject.activeSelf);
            // The message is the localized lock text with the required level filled into its
            // placeholder.
            Assert.Equal(string.Format(I2.Loc.ScriptLocalization.Get("KEY_WRANGLER_FIGHT_LOCK_MSG"), wrangler.ReqWranglerLevel), lockMessage.text);
            // The Play button refuses the press, and after the popup is closed no pre-fight state
            // has been reached.
            Assert.False(Scene.Press(Scene.Get<UIButton>(invite, "m_btnPlay").gameObject));
            invite.Close();
            Assert.NotEqual(eMenuStates.PRE_FIGHT, menu.Menu.MenuManager.StateMachine.CurrentState);

            // At its level the Fight button goes on to the pre-fight screen.
            PlayerProfile.XpHolder xp = session.Game.PlayerProfile.XpInfo;
            // One XP step raises the wrangler level by exactly one, which the next assert shows is
            // the required level.
            xp.IncrementXP(xp.XPStep);
            Assert.Equal(wrangler.ReqWranglerLevel, (int)session.Game.PlayerProfile.WranglerInfo.WranglerLevel);
            Assert.True(Scene.Press(icon));
            invite = Assert.IsType<WranglerInvitePopupController>(menu.Menu.PopupManager.CurrentPopup);
            Assert.False(Scene.Get<UILabel>(invite, "m_labLockMsg").gameObject.activeSelf);
            Assert.True(Scene.Press(Scene.Get<UIButton>(invite, "m_btnPlay").gameObject));
            Assert.Equal(eMenuStates.PRE_FIGHT, menu.Menu.MenuManager.StateMachine.CurrentState);
            // Play has made this wrangler fight the current fight mode.
            Assert.Same(wrangler, session.Game.CurrentFightMode);

            // A fixed seed for Unity's random generator makes the fight play out the same on every
            // run.
            Random.seed = 7;
            menu.Menu.MenuManager.MoveToIngameFight();
            FightScene fight = FightScene.Enter(session);
            Assert.IsType<InGameWranglerMode>(fight.Mode);
            FightTests.KnockOutAndRipOff(fight, true);
            Assert.True(fight.RunUntil(() => fight.State == eInGameStates.RESULT_SCREEN));
            // Winning a wrangler fight marks it finished.
            Assert.True(wrangler.IsFinished);
        }
    }

    [Fact]
    public void AFinishedLeaguesCrownIconOpensItsCrownsWhoseOpenedOnePaysOnceAndItsPointerStaysOffAfterARelaunch()
    {
        string folder = GameSession.NewDataFolder();
        using (GameSession first = new GameSession(folder))
        {
            // The first league finished, and its boss beaten with stalker_1, as the boss fight and
            // its result record them.
            first.FinishTutorial();
            LeagueMode league = (LeagueMode)first.Game.CurrentGameModeManager.ModeList[0];
            ((LeagueManager)first.Game.CurrentGameModeManager).CrownInfoManager.SetUnLockStatus(league.Key, "stalker_1");
            // Saving after setting IsFinished writes the status that the league screen reads when
            // it is built.
            league.IsFinished = true;
            league.SaveStatus();
            MenuScene menu = MenuScene.Build();
            first.Frames(30);
            LeagueUnlockAnimController map = Scene.Get<LeagueUnlockAnimController>(menu.Screen<LeagueSelectionHandler>().LeageScreen, "m_leagueUnlockAnimController");
            CallToAction pointer = Scene.Get<CallToAction>(map, "m_crownCTA");
            // A finished league with an opened crown starts the pointer on the crown icon.
            Assert.True(pointer.StartCallToAction);

            Assert.True(Scene.Press(map.Button("m_corwnIconBtnGo")));
            LeagueChampionPopupController popup = Assert.IsType<LeagueChampionPopupController>(menu.Popups.CurrentPopup);
            // Opening the popup turns the pointer off.
            Assert.False(pointer.StartCallToAction);
            LeagueChampionPopupItemController[] cards = Scene.Get<GameObject[]>(popup, "m_items").Select(c => c.GetComponent<LeagueChampionPopupItemController>()).ToArray();
            // The popup holds three cards in this order, so stalker_1's opened crown is cards[2].
            Assert.Equal(new[] { "brute_1", "mauler_2", "stalker_1" }, cards.Select(c => Scene.Get<CrownData>(c, "m_crownData").m_zombieKey));

            // Only the opened crown's reward can be claimed, and it pays once.
            Assert.False(Scene.Press(cards[0].Button("m_btnRewardGo")));
            CurrencyHolder coins = first.Game.PlayerProfile.Currency;
            int silver = coins.SilverCoins;
            Assert.True(Scene.Press(cards[2].Button("m_btnRewardGo")));
            // The second press is accepted, but after 60 frames the purse has grown by only one
            // reward and the button is hidden.
            Assert.True(Scene.Press(cards[2].Button("m_btnRewardGo")));
            first.Frames(60);
            Assert.Equal(silver + Scene.Get<CrownData>(cards[2], "m_crownData").m_reward.SilverCoins, (int)coins.SilverCoins);
            Assert.False(cards[2].Button("m_btnRewardGo").activeSelf);
            EngineLoop.ApplicationPause(true);
        }
        using (GameSession second = new GameSession(folder))
        {
            MenuScene menu = MenuScene.Build();
            second.Frames(30);
            LeagueUnlockAnimController map = Scene.Get<LeagueUnlockAnimController>(menu.Screen<LeagueSelectionHandler>().LeageScreen, "m_leagueUnlockAnimController");
            // After the relaunch the crown icon is still shown, but the pointer does not restart,
            // so turning it off was saved.
            Assert.True(map.Button("m_corwnIconBtnGo").activeInHierarchy);
            Assert.False(Scene.Get<CallToAction>(map, "m_crownCTA").StartCallToAction);
        }
    }
}
