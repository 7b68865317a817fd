/*
 * Plays whole fights through the menu and fight scenes. ReturningPlayer moves a session past the
 * tutorial stages and buys stalker_1 in the lab when needed. EnterFight picks a league_1 fight on
 * the menu, reseeds Random and enters the fight. KnockOutAndRipOff plays to the knock-out and
 * answers the rip-off prompts, and ResultToLab walks the result screen to the lab. The facts check
 * the states visited, rewards against balances taken before the fight, unlocking, and menu
 * navigation afterwards.
 */
using System.Linq;
using GalneLin;
using UnityEngine;
using Xunit;

/// <summary>Fights, from the menu's choice to the result, through the fight scenes' objects.</summary>
public class FightTests
{
    /// <summary>
    /// A player past the tutorials with a zombie bought in the lab chooses a_fight on the menu and
    /// enters it; the frames run until the player has control. The fight's chance is seeded, so a
    /// fight runs the same way each time.
    /// </summary>
    internal static FightScene StartFight(GameSession a_session, string a_fight)
    {
        // The menu that ReturningPlayer builds is the one whose manager chooses and enters the
        // fight.
        return EnterFight(a_session, ReturningPlayer(a_session), a_fight);
    }

    /// <summary>a_fight chosen on a_menu and entered, run until the player has control.</summary>
    internal static FightScene EnterFight(GameSession a_session, MenuScene a_menu, string a_fight)
    {
        MainMenuUIManager menu = a_menu.Menu.MenuManager;
        // The seed is set just before the fight is chosen and entered, so the fight's random
        // choices repeat on every run. The lab test sets it again before its second fight for the
        // same reason.
        Random.seed = 7;
        LeagueMode league = menu.GetLeagueForKey("league_1");
        // The league and fight are selected first. MoveToIngameFight then starts the move to the
        // fight, and FightScene.Enter runs frames until the player has control.
        menu.SetLeagueAndFight(league, menu.GetFight(league, a_fight));
        menu.MoveToIngameFight();
        FightScene fight = FightScene.Enter(a_session);
        // The helper fails at once unless the fight reached FIGHT, so every caller starts from a
        // fight in progress.
        Assert.Equal(eInGameStates.FIGHT, fight.State);
        return fight;
    }

    /// <summary>A player past the tutorials (but the fights' own, unless a_fightTutorialsDone), on
    /// the menu, with a zombie bought in the lab.</summary>
    internal static MenuScene ReturningPlayer(GameSession a_session, bool a_fightTutorialsDone = true)
    {
        FtueDataHandler ftue = a_session.Game.MyFtueManager.FtuePrefData;
        // The tutorial stage is marked complete before the two fight-tutorial flags are set and
        // Initialize runs. With the default a_fightTutorialsDone of true, both flags are false;
        // passing false sets them true.
        a_session.Game.MyFtueManager.CurrentStage = eFtuePhases.FTUE_COMPLET;
        ftue.SetGetRipOffFtue = ftue.SetGetSunshineFtue = !a_fightTutorialsDone;
        ftue.Initialize();
        // The menu is built only after the tutorial data is set. Two frames run before the lab or
        // the player's zombie configs are used.
        MenuScene menu = MenuScene.Build();
        a_session.Frames(2);
        PlayerZombieConfig stalker = a_session.Game.PlayerProfile.ZombieConfigMgr.GetZombieConfigByKey("stalker_1");
        // The purchase runs only while stalker_1 is unbought, so calling this twice in a session
        // buys once. The assert fails if BuyZombie refuses the silver-coin purchase.
        if (!stalker.MyZombie.IsPurchased)
        {
            LabManager lab = menu.Menu.LabManagerController.LabManager;
            lab.SelectedZombieConfigOnScreen = stalker;
            Assert.True(lab.BuyZombie(eCurrencyType.CURRENCY_SILVER_COINS));
        }
        return menu;
    }

    /// <summary>Plays to the knock-out and answers the rip-off QTE's three prompts, rightly or not.</summary>
    internal static void KnockOutAndRipOff(FightScene a_fight, bool a_rightSwipes)
    {
        // Waiting for the rip-off QTE state is not treated as enough. Frames also run until the
        // QTE's game object is active, and only then are prompts answered.
        Assert.True(a_fight.PlayUntil(() => a_fight.State == eInGameStates.PLAYER1_RIP_OFF_QTE));
        Assert.True(a_fight.RunUntil(() => a_fight.RipQte.gameObject.activeSelf));
        // Each of the three prompts gets one answer and then one frame. With a_rightSwipes false,
        // all three answers are wrong, and the last fight test expects that to fail the QTE.
        for (int i = 0; i < 3; i++)
        {
            a_fight.AnswerRipPrompt(a_rightSwipes);
            a_fight.Frames(1);
        }
    }

    [Fact]
    public void ALeagueFightWonByKnockOutAndRipOffIsFinishedOpensTheNextFightAndPaysItsResult()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            FightScene fight = StartFight(session, "fight_1");
            FightModeBase fight1 = session.Game.CurrentFightMode;
            PlayerProfile profile = session.Game.PlayerProfile;
            // Balances are taken before the fight. xp is summed from OnXPIncremented events, so
            // the XP check compares the reward with what was actually added.
            int silver = profile.Currency.SilverCoins, gold = profile.Currency.GoldCoins, xp = 0;
            profile.XpInfo.OnXPIncremented += a_xp => xp += a_xp;

            KnockOutAndRipOff(fight, true);
            Assert.True(fight.RunUntil(() => fight.State == eInGameStates.RESULT_SCREEN));
            // Five more frames run past the result screen before the rewards and flags are read.
            fight.Frames(5);

            Assert.Contains(eInGameStates.PLAYER1_WIN_FIGHT, fight.States);
            Assert.DoesNotContain(eInGameStates.PLAYER1_RIP_OFF_QTE_FAIL, fight.States);
            ScoringManager score = session.Game.ScoreMgr;
            Assert.True(score.IsWin);
            Assert.True(fight1.IsFinished);
            // A win finishes this fight and makes the next one unlockable; the loss test asserts
            // the opposite for both.
            Assert.True(session.Game.CurrentGameMode.GetNextFight().CanBeUnLocked);
            Reward paid = score.TotalRewardAllChallengesIncluded;
            Assert.True(paid.CurrencyReward.SilverCoins > 0);
            // If the player had 100 silver and the total reward including challenges is 40, the
            // balance must read 140. Gold is checked the same way, even when its reward is zero.
            Assert.Equal(silver + paid.CurrencyReward.SilverCoins, (int)profile.Currency.SilverCoins);
            Assert.Equal(gold + paid.CurrencyReward.GoldCoins, (int)profile.Currency.GoldCoins);
            Assert.Equal(paid.XpReward, xp);
            // session.Count counts that log message, so the menu scene must be loaded additively
            // exactly once after the fight.
            Assert.Equal(1, session.Count("level 'MENU_SCENE' loaded additively"));
        }
    }

    [Fact]
    public void AFightWithNoInputIsLostWhenTheTimerRunsOutAndPaysTheLoss()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            FightScene fight = StartFight(session, "fight_1");
            FightModeBase fight1 = session.Game.CurrentFightMode;
            int silver = session.Game.PlayerProfile.Currency.SilverCoins;

            // With no input, the fight can only end on the timer, so RunUntil gets the larger
            // bound of 4000.
            Assert.True(fight.RunUntil(() => fight.State == eInGameStates.RESULT_SCREEN, 4000));

            Assert.Contains(eInGameStates.PLAYER1_LOSE_FIGHT, fight.States);
            Assert.True(fight.Mode.FightTimer <= 0f);
            ScoringManager score = session.Game.ScoreMgr;
            Assert.False(score.IsWin);
            // A loss pays no win reward but a positive lost bonus, and the balance still rises by
            // the total reward.
            Assert.Equal(0, (int)score.WinReward.CurrencyReward.SilverCoins);
            Assert.True(score.LostBonus.CurrencyReward.SilverCoins > 0);
            Assert.Equal(silver + score.TotalRewardAllChallengesIncluded.CurrencyReward.SilverCoins, (int)session.Game.PlayerProfile.Currency.SilverCoins);
            Assert.False(fight1.IsFinished);
            Assert.False(session.Game.CurrentGameMode.GetNextFight().CanBeUnLocked);
        }
    }

    [Fact]
    public void ABossFightsRipOffPaysItsSunshineOnceCountsTheRipOffAndOpensTheLeagueCrown()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            FightScene fight = StartFight(session, "fight_2");
            FightModeBase boss = session.Game.CurrentFightMode;
            // fight_2 must be a boss fight, the kind that carries a SunshineBonus.
            Assert.Equal(eFightType.BOSS_FIGHT, boss.FightType);
            PlayerProfile.SunShineHolder sunshine = session.Game.PlayerProfile.SunShine;
            int collected = sunshine.Collected;

            KnockOutAndRipOff(fight, true);
            Assert.True(fight.RunUntil(() => fight.State == eInGameStates.RESULT_SCREEN));
            fight.Frames(5);

            // Sunshine must rise by exactly one SunshineBonus, and a single rip-off must count
            // once. The menu is then set to start on the sunshine animation.
            Assert.Equal(collected + boss.SunshineBonus, sunshine.Collected);
            Assert.Equal(1, boss.RipOffCount);
            Assert.True(boss.IsSunShineCollected);
            Assert.Equal(eMenuStates.SUNSHINE_ANIM, session.Game.MenuConfigObj.StartStateForMenu);
            CrownInfoManager crowns = ((LeagueManager)session.Game.CurrentGameModeManager).CrownInfoManager;
            // league_1's crown data must hold an unlocked entry for stalker_1, the zombie
            // ReturningPlayer bought.
            Assert.Contains(crowns.GetLeagueCrownData("league_1"), c => c.m_zombieKey == "stalker_1" && !c.m_isLocked);
        }
    }

    [Fact]
    public void InAFightTheSpecialWaitsForItsGaugeABoostIsUsedOncePauseStopsTheTimerAndAMissedRipOffEndsInTheKnockDownWin()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            MenuScene menu = ReturningPlayer(session);
            BoostManager boosts = session.Game.PlayerProfile.Inventory.BoostMgr;
            BoostBase refill = boosts.GetBoostByStringID("HEALTH_REFILL");
            // The boost is bought and equipped on the menu before EnterFight, so the fight starts
            // with one normal boost.
            refill.PurchaseThisBoost();
            refill.EquipPlayerBoost();
            FightScene fight = EnterFight(session, menu, "fight_1");

            // The gauge is empty: the special buttons' colliders are off.
            Assert.False(fight.PressSpecial(0));
            // The refused special press leaves the fight in FIGHT.
            Assert.Equal(eInGameStates.FIGHT, fight.State);

            // The equipped boost fires once; its button is then shut.
            BoostBase equipped = boosts.CurrentNormalBoost;
            Assert.True(fight.PressBoost(0));
            Assert.True(equipped.BoostConsumed);
            // After one use, the count the purchase raised is back to 0, and a second press is
            // refused.
            Assert.Equal(0, refill.BoostCount);
            Assert.False(fight.PressBoost(0));

            // Pause holds the timer; resume from the pause screen starts it again.
            Assert.True(Scene.Press(fight.PauseButton));
            float timer = fight.Mode.FightTimer;
            fight.Frames(30);
            Assert.Equal(eInGameStates.PAUSED, fight.State);
            // Across 30 paused frames the timer keeps its exact value; after Resume and 30 more
            // frames it has dropped.
            Assert.Equal(timer, fight.Mode.FightTimer);
            fight.Hud.PauseScreen.Resume();
            fight.Frames(30);
            Assert.Equal(eInGameStates.FIGHT, fight.State);
            Assert.True(fight.Mode.FightTimer < timer);

            // With wrong answers, the state log shows a failed QTE followed by a knock-down win.
            // RipOffCount stays 0 and the spent boost is no longer equipped.
            KnockOutAndRipOff(fight, false);
            // The visited states, joined with commas, are the failure message if the result screen
            // is never reached.
            Assert.True(fight.RunUntil(() => fight.State == eInGameStates.RESULT_SCREEN), string.Join(",", fight.States));
            Assert.Contains(eInGameStates.PLAYER1_RIP_OFF_QTE_FAIL, fight.States);
            Assert.Contains(eInGameStates.PLAYER1_WIN_FIGHT, fight.States);
            Assert.True(session.Game.ScoreMgr.IsWin);
            Assert.Equal(0, session.Game.CurrentFightMode.RipOffCount);
            Assert.Null(boosts.CurrentNormalBoost);
        }
    }

    /// <summary>The fight won, the menu loaded on its result, and the result's Next pressed: the lab opens.</summary>
    private static LabManagerController WinAndGoNext(GameSession a_session, FightScene a_fight, out MenuScene a_menu)
    {
        KnockOutAndRipOff(a_fight, true);
        Assert.True(a_fight.RunUntil(() => a_fight.State == eInGameStates.RESULT_SCREEN));
        return ResultToLab(a_session, out a_menu);
    }

    /// <summary>After a won fight, the menu loaded on its result, and the result's Next pressed: the lab opens.</summary>
    internal static LabManagerController ResultToLab(GameSession a_session, out MenuScene a_menu)
    {
        // The menu is copied into a local because an out parameter cannot be used inside the
        // lambdas below.
        MenuScene menu = a_menu = TutorialTests.OpenMenu(a_session);
        // The achievements the win unlocked are claimed on their popup first.
        Assert.True(TutorialTests.RunUntil(a_session, () =>
        {
            // On each frame, any achievement-unlock popup is claimed through its ClaimButton.
            // Waiting ends when the menu reaches RESULT, and the state name is the failure
            // message.
            if (menu.Popups.CurrentPopup is AchievementUnlockPopupController popup)
                Scene.Press(popup.transform.Find("ClaimButton").gameObject);
            return menu.Menu.CurrentMenuState == eMenuStates.RESULT;
        }), menu.Menu.CurrentMenuState.ToString());
        // Pressing Next is retried each frame until Scene.Press reports that it took the press.
        // Two frames then let the menu change to LAB.
        Assert.True(TutorialTests.RunUntil(a_session, () => Scene.Press(menu.Screen<NewResultScreenController>().m_nextBtn.gameObject)));
        a_session.Frames(2);
        Assert.Equal(eMenuStates.LAB, menu.Menu.CurrentMenuState);
        return menu.Menu.LabManagerController;
    }

    [Fact]
    public void TheLabThatAResultsNextOpensLeadsOnToThePreFightScreenAndBackToTheLeagueMap()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            MenuScene menu;
            LabManagerController lab = WinAndGoNext(session, StartFight(session, "fight_1"), out menu);
            // The lab's Next tab leads to PRE_FIGHT, and its fight button enters a second,
            // reseeded fight. After that win, the top bar's back button returns to league
            // selection.
            Scene.Click(lab.TabButton(eStoreTab.Next));
            session.Frames(2);
            Assert.Equal(eMenuStates.PRE_FIGHT, menu.Menu.CurrentMenuState);

            Random.seed = 7;
            Scene.Click(Scene.Get<UIButton>(menu.Screen<PreFightStateController>().ScreenController, "m_btnFight"));
            lab = WinAndGoNext(session, FightScene.Enter(session), out menu);
            Scene.Click(menu.TopBar.Button("m_backBtn"));
            session.Frames(2);
            Assert.Equal(eMenuStates.LEAGUE_SELECTION, menu.Menu.CurrentMenuState);
        }
    }
}
