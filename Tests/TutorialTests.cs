using System.Collections.Generic;
using System.Linq;
using GalneLin;
using UnityEngine;
using Xunit;

/// <summary>The tutorials a new player is taken through, from the first launch.</summary>
public class TutorialTests
{
    /// <summary>Each lesson's moves, one gesture sequence after the other (its second gesture inside the combo's link).</summary>
    private static readonly Dictionary<SWIP_ARROW_DIRCTION, FingerGestures.SwipeDirection[][]> s_lessonMoves = new Dictionary<SWIP_ARROW_DIRCTION, FingerGestures.SwipeDirection[][]>
    {
        { SWIP_ARROW_DIRCTION.LEFT, new[] { new[] { FingerGestures.SwipeDirection.Left }, new[] { FingerGestures.SwipeDirection.Right }, new[] { FingerGestures.SwipeDirection.Up }, new[] { FingerGestures.SwipeDirection.Down } } },
        { SWIP_ARROW_DIRCTION.DOWN_DOWN, new[] { new[] { FingerGestures.SwipeDirection.Down, FingerGestures.SwipeDirection.Down }, new[] { FingerGestures.SwipeDirection.Left, FingerGestures.SwipeDirection.Left }, new[] { FingerGestures.SwipeDirection.Up, FingerGestures.SwipeDirection.Up }, new[] { FingerGestures.SwipeDirection.Right, FingerGestures.SwipeDirection.Right } } },
        { SWIP_ARROW_DIRCTION.RIGTH_LEFT, new[] { new[] { FingerGestures.SwipeDirection.Right, FingerGestures.SwipeDirection.Left }, new[] { FingerGestures.SwipeDirection.Up, FingerGestures.SwipeDirection.Down }, new[] { FingerGestures.SwipeDirection.Down, FingerGestures.SwipeDirection.Up } } },
    };

    /// <summary>The first launch, up to the tutorial fight's first dialog.</summary>
    private static FightScene EnterTutorialFight(GameSession a_session)
    {
        Random.seed = 7;
        FightScene fight = FightScene.Enter(a_session, eInGameStates.FTUE_LUCREZIA_POPUP);
        Assert.Equal(eInGameStates.FTUE_LUCREZIA_POPUP, fight.State);
        Assert.Equal(eFightType.TUTORIAL_FIGHT, a_session.Game.CurrentFightMode.FightType);
        Assert.IsType<InGameFtueMode>(fight.Mode);
        return fight;
    }

    /// <summary>Presses the dialog's OK (or cancel) button once it is shown.</summary>
    private static void Answer(FightScene a_fight, FtuePhaseBase a_dialog, string a_button)
    {
        GameObject button = Scene.Get<GameObject>(a_dialog, a_button);
        Assert.True(a_fight.RunUntil(() => Scene.Press(button)));
    }

    /// <summary>Follows one lesson with its moves until the next lesson starts.</summary>
    private static void FollowLesson(FightScene a_fight, BasicAttack a_lesson)
    {
        SWIP_ARROW_DIRCTION gesture = Scene.Get<SWIP_ARROW_DIRCTION>(a_lesson, "_dirction");
        int frame = 0;
        Assert.True(a_fight.RunUntil(() =>
        {
            if (a_fight.Lesson != a_lesson)
                return true;
            int step = frame++ % 30;
            if (gesture == SWIP_ARROW_DIRCTION.TAP_2FINGER)
            {
                if (step == 0)
                    a_fight.Input.OnLongPress(new LongPressGesture());
            }
            else if (step == 0 || step == 6)
            {
                FingerGestures.SwipeDirection[] move = s_lessonMoves[gesture][frame / 30 % s_lessonMoves[gesture].Length];
                if (step / 6 < move.Length)
                    a_fight.Swipe(move[step / 6]);
            }
            return false;
        }, 3000), gesture + " lesson not finished");
    }

    [Fact]
    public void TheFirstLaunchTeachesTheTutorialFightLessonByLessonAndItsSpecialWinsIt()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            FightScene fight = EnterTutorialFight(session);
            FightModeBase tutorial = session.Game.CurrentFightMode;
            int silver = session.Game.PlayerProfile.Currency.SilverCoins;

            Assert.True(fight.RunUntil(() => fight.Lesson is LucreziPhase));
            FtuePhaseBase first = fight.Lesson;
            Answer(fight, first, "m_OkButton");
            Answer(fight, first, "m_OkButton");

            foreach (SWIP_ARROW_DIRCTION gesture in new[] { SWIP_ARROW_DIRCTION.LEFT, SWIP_ARROW_DIRCTION.DOWN_DOWN, SWIP_ARROW_DIRCTION.RIGTH_LEFT, SWIP_ARROW_DIRCTION.TAP_2FINGER })
            {
                Assert.True(fight.RunUntil(() => fight.Lesson is BasicAttack));
                Assert.Equal(gesture, Scene.Get<SWIP_ARROW_DIRCTION>(fight.Lesson, "_dirction"));
                FollowLesson(fight, (BasicAttack)fight.Lesson);
            }

            Assert.True(fight.Lesson is ExcellentFtueMessage);
            Answer(fight, fight.Lesson, "m_OkButton");
            Assert.True(fight.RunUntil(() => fight.Lesson is SpecialAttackFtue));
            fight.Hud.PauseScreen.Resume();

            Assert.True(fight.PlayUntil(() => fight.State == eInGameStates.RESULT_SCREEN, 4000, 2));
            fight.Frames(5);
            Assert.Contains(eInGameStates.PLAYER1_SPMOVE3, fight.States);
            Assert.True(session.Game.ScoreMgr.IsWin);
            Assert.True(tutorial.IsFinished);
            Assert.Equal(eFtuePhases.FTUE_RESULT, session.Game.MyFtueManager.CurrentStage);
            Assert.True(session.Game.PlayerProfile.Currency.SilverCoins > silver);
            Assert.Equal(1, session.Count("level 'MENU_SCENE' loaded additively"));

            // Its XP levels the wrangler up on the result: the level-up popup with the result
            // tutorial's message over it, whose tap closes both; then its message after it.
            MenuScene menu = OpenMenu(session);
            FtueResult lessons = Scene.Get<FtueResult>(menu.Tutorials, "m_resultFtue");
            Assert.True(RunUntil(session, () => Shown(lessons) is FtueResultPhase1 && menu.Popups.CurrentPopup is WranglerLvlUpPopupController, 900));
            Assert.Equal(2, (int)session.Game.PlayerProfile.WranglerInfo.WranglerLevel);
            FtuePhaseBase levelUp = Shown(lessons);
            Assert.True(RunUntil(session, () => Scene.Press(Scene.Get<GameObject>(levelUp, "m_colliderBox")) && menu.Popups.CurrentPopup == null));
            Assert.True(RunUntil(session, () => Shown(lessons) is FtueResultPhase2));
            FtuePhaseBase afterLevelUp = Shown(lessons);
            Assert.True(RunUntil(session, () => Scene.Press(Scene.Get<GameObject>(afterLevelUp, "m_colliderBox"))));
            Assert.True(RunUntil(session, () => Shown(lessons) == null));
        }
    }

    [Fact]
    public void ATutorialFightSkippedAtTheFirstQuestionIsFoughtWithoutLessonsAndWon()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            FightScene fight = EnterTutorialFight(session);
            Assert.True(fight.RunUntil(() => fight.Lesson is LucreziPhase));
            FtuePhaseBase first = fight.Lesson;
            Answer(fight, first, "m_OkButton");
            Answer(fight, first, "m_cancelButton");

            Assert.True(fight.RunUntil(() => fight.State == eInGameStates.FIGHT));
            Assert.IsType<InGameFtueSkip>(fight.Level.CurrentFTUEMgr);
            Assert.True(fight.PlayUntil(() => fight.State == eInGameStates.RESULT_SCREEN, 4000, 2));
            Assert.DoesNotContain(eInGameStates.PLAYER1_LOSE_FIGHT, fight.States);
            Assert.True(session.Game.ScoreMgr.IsWin);
            Assert.True(session.Game.CurrentFightMode.IsFinished);
        }
    }

    /// <summary>Runs frames until a_done holds; false if it never did.</summary>
    internal static bool RunUntil(GameSession a_session, System.Func<bool> a_done, int a_frames = 300)
    {
        for (int i = 0; i < a_frames; i++)
        {
            if (a_done())
                return true;
            a_session.Frames(1);
        }
        return false;
    }

    /// <summary>The menu scene, built once the game has loaded it, and its first frames.</summary>
    internal static MenuScene OpenMenu(GameSession a_session)
    {
        Assert.True(RunUntil(a_session, () => Application.loadedLevelName == "MENU_SCENE"));
        MenuScene menu = MenuScene.Build();
        a_session.Frames(2);
        return menu;
    }

    /// <summary>The shown phase of a menu tutorial's manager, null when none is.</summary>
    private static FtuePhaseBase Shown(FtueManagerBase a_manager)
    {
        if (!a_manager.gameObject.activeInHierarchy)
            return null;
        return Scene.Get<List<FtuePhaseBase>>(a_manager, "m_phaseList").Find(a_phase => a_phase.gameObject.activeSelf);
    }

    /// <summary>Presses a_phase's OK button once its message a_message shows a_term.</summary>
    private static void Ok(GameSession a_session, FtuePhaseBase a_phase, string a_message, string a_term)
    {
        UILabel text = Scene.Get<UILabel>(Scene.Get<FTUEMessage>(a_phase, a_message), "m_message");
        Assert.True(RunUntil(a_session, () => text.text == a_term && Scene.Press(Scene.Get<GameObject>(a_phase, "m_OkButton"))), a_term);
    }

    /// <summary>The stage and the store tutorial's step, as saved.</summary>
    private static void AssertSaved(GameSession a_session, eFtuePhases a_stage, ZombieStoreFtueState a_step)
    {
        FtueDataHandler saved = a_session.Game.MyFtueManager.FtuePrefData;
        Assert.Equal(a_stage, a_session.Game.MyFtueManager.CurrentStage);
        Assert.Equal(a_stage, saved.CurrentStage);
        Assert.Equal(a_step, saved.SetGetZombieStoreFtueState);
    }

    [Fact]
    public void TheResultsNextOpensTheStoreTutorialARelaunchResumesItsZombieIsBoughtFight1IsOpenOnTheMapAndALostFightsHintLeadsThroughTheUpgradeTutorial()
    {
        string folder = GameSession.NewDataFolder();
        using (GameSession first = new GameSession(folder))
        {
            FightScene fight = EnterTutorialFight(first);
            Assert.True(fight.RunUntil(() => fight.Lesson is LucreziPhase));
            FtuePhaseBase question = fight.Lesson;
            Answer(fight, question, "m_OkButton");
            Answer(fight, question, "m_cancelButton");
            Assert.True(fight.PlayUntil(() => fight.State == eInGameStates.RESULT_SCREEN, 4000, 2));
            MenuScene menu = OpenMenu(first);
            Assert.Equal(eMenuStates.RESULT, menu.Menu.CurrentMenuState);
            AssertSaved(first, eFtuePhases.FTUE_RESULT, ZombieStoreFtueState.NONE);

            Assert.True(RunUntil(first, () => Scene.Press(menu.Screen<NewResultScreenController>().m_nextBtn.gameObject)));
            first.Frames(2);
            Assert.Equal(eMenuStates.LAB, menu.Menu.CurrentMenuState);
            AssertSaved(first, eFtuePhases.FTUE_ZOMBIE_STORE, ZombieStoreFtueState.ZOMBIE_STORE);
            Assert.IsType<StoreFtuePhaseA>(Shown(Scene.Get<ZombieStoreFtueManager>(Scene.Get<ZombieStoreFtue>(menu.Tutorials, "m_zombieStoreFtue"), "m_zombieStoreFtue")));
        }
        using (GameSession session = new GameSession(folder))
        {
            // The relaunch opens the lab on the store tutorial again.
            MenuScene menu = OpenMenu(session);
            Assert.Equal(eMenuStates.LAB, menu.Menu.CurrentMenuState);
            AssertSaved(session, eFtuePhases.FTUE_ZOMBIE_STORE, ZombieStoreFtueState.ZOMBIE_STORE);
            ZombieStoreFtue labTutorial = Scene.Get<ZombieStoreFtue>(menu.Tutorials, "m_zombieStoreFtue");
            ZombieStoreFtueManager store = Scene.Get<ZombieStoreFtueManager>(labTutorial, "m_zombieStoreFtue");
            Assert.True(RunUntil(session, () => Shown(store) is StoreFtuePhaseA));

            // The classes, a tap each after the first message, then only the Stalker's card opens.
            LabManagerController lab = menu.Menu.LabManagerController;
            Ok(session, Shown(store), "m_npcMessageFirst", "STORE_INTRO1");
            LabZombieItemStructure killian = null;
            Assert.True(RunUntil(session, () =>
            {
                killian = lab.LabZombieScreenController.m_labSelectionScreenController.GetComponentsInChildren<LabZombieItemStructure>().FirstOrDefault(a_card => a_card.Key == "stalker_1");
                if (killian != null && killian.GetComponent<BoxCollider>().enabled)
                    return true;
                Input.QueueMouseButtonDown(0, Vector3.zero);
                return false;
            }));
            Assert.Equal(eZombieType.STALKER, Scene.Get<eZombieType>(Scene.Get<LabClassSelector>(lab, "m_zombieClassSelector"), "m_currentSelectedClass"));
            Scene.Click(killian);
            session.Frames(2);
            Assert.IsType<StoreFtuePhase2>(Shown(store));

            // Bought and equipped through its page: the store tutorial is over.
            PlayerProfile profile = session.Game.PlayerProfile;
            Scene.Click(Scene.Get<UIBuyBtnHandler>(Scene.Get<ZombieStatsScreenToggleController>(lab.ZombiePage(), "m_taggleScreenController"), "m_softNonPurchased"));
            Zombie stalker = profile.ZombieConfigMgr.SelectedZombieConfig.MyZombie;
            Assert.Equal("stalker_1", stalker.Key);
            Assert.True(stalker.IsPurchased);
            AssertSaved(session, eFtuePhases.FTUE_COMPLET, ZombieStoreFtueState.NONE);
            Assert.False(session.Game.MyFtueManager.FtuePrefData.SetGetZombieStoreState);
            Assert.True(Scene.Get<CallToAction>(labTutorial, "m_BackButtonCallToAction").StartCallToAction);
            Scene.Click(menu.TopBar.Button("m_backBtn"));
            session.Frames(2);
            Assert.IsType<Phase3>(Shown(store));
            Assert.True(Scene.Get<CallToAction>(labTutorial, "m_NextButtonCallToAction").StartCallToAction);

            // Back once more, to the league map: fight_1, opened by the tutorial fight's win
            // before the game was closed, is open.
            Scene.Click(menu.TopBar.Button("m_backBtn"));
            session.Frames(30);
            Assert.Equal(eMenuStates.LEAGUE_SELECTION, menu.Menu.CurrentMenuState);
            Assert.False(session.Game.CurrentGameMode.AllFights[1].IsLocked);
            LeagueSelectionScreen map = menu.Screen<LeagueSelectionHandler>().LeageScreen;
            Assert.False(Scene.Get<GameObject>(map.CurrentLeague.FightsInLeague[1], "m_lockIcon").activeSelf);

            // The fight, lost: its result's hint opens the zombie's page on the upgrade tutorial.
            PrefightScreenController prefight = PrefightTests.PlayFight(session, menu, "fight_1");
            Random.seed = 7;
            Scene.Click(Scene.Get<UIButton>(prefight, "m_btnFight"));
            FightScene fight = FightScene.Enter(session);
            Assert.True(fight.RunUntil(() => fight.State == eInGameStates.RESULT_SCREEN, 4000));
            Assert.False(session.Game.ScoreMgr.IsWin);
            menu = OpenMenu(session);
            int silver = profile.Currency.SilverCoins;
            NewResultScreenController result = menu.Screen<NewResultScreenController>();
            Assert.True(RunUntil(session, () => Scene.Press(Scene.Get<GameObject>(result, "m_OkButton"))));
            session.Frames(2);
            lab = menu.Menu.LabManagerController;
            Assert.Equal(eMenuStates.LAB, menu.Menu.CurrentMenuState);
            Assert.True(lab.ZombiePage().gameObject.activeInHierarchy);
            AssertSaved(session, eFtuePhases.FTUE_ZOMBIE_UPGRADE, ZombieStoreFtueState.ZOMBIE_UPGRADE);
            ZombieUpGradeFtueManager upgrade = Scene.Get<ZombieUpGradeFtueManager>(Scene.Get<ZombieStoreFtue>(menu.Tutorials, "m_zombieStoreFtue"), "m_zombieUpGradeFtue");
            Assert.True(RunUntil(session, () => Shown(upgrade) is HealthUpgrade));
            HealthUpgrade lesson = (HealthUpgrade)Shown(upgrade);

            // The health upgrade through its tab, bought, its timer skipped with the gold given for it.
            Ok(session, lesson, "m_firstNpcMessage", "UPGRADE_FTUE02");
            session.Frames(2);
            Assert.False(Scene.Get<GameObject>(lesson, "m_Health").GetComponent<BoxCollider>().enabled);
            LabZombieHealthUpgradeController health = Scene.Get<LabZombieHealthUpgradeController>(lab.ZombiePage(), "m_healthController");
            Scene.Click(Scene.Get<UpgradeBarStructure>(health, "m_healthBarStructure"));
            int gold = profile.Currency.GoldCoins, before = stalker.Health;
            Scene.Click(Scene.Get<UIBuyBtnHandler>(health, "m_buyBtnSoftHealthPowerUpgrade"));
            Assert.True(RunUntil(session, () => Scene.Get<CallToAction>(lesson, "m_SkipTimer").StartCallToAction));
            Assert.Equal(ZombieUpGradeStae.SP1, session.Game.MyFtueManager.FtuePrefData.CurrentZombieUpgradeState);
            Assert.True(profile.Currency.GoldCoins > gold);
            Scene.Click(Scene.Get<UIBuyBtnHandler>(health, "m_stopTimerBtn"));
            Assert.True(stalker.Health > before);

            // The rating, then the first special's upgrade, paid with the silver the tutorial gave.
            Ok(session, lesson, "m_firstNpcMessage", "UPGRADE_FTUE06");
            LabZombieSpecialHandler specials = Scene.Get<LabZombieSpecialHandler>(lab.ZombiePage(), "m_specialHandler");
            Scene.Click(Scene.Get<LabSpecialStructure[]>(specials, "m_specials")[0]);
            Scene.Click(Scene.Get<UIBuyBtnHandler>(specials, "m_spUpgradeBtn"));
            Ok(session, lesson, "m_firstNpcMessage", "UPGRADE_FTUE09");
            AssertSaved(session, eFtuePhases.FTUE_COMPLET, ZombieStoreFtueState.NONE);
            Assert.Equal(ZombieUpGradeStae.COMPLETE, session.Game.MyFtueManager.FtuePrefData.CurrentZombieUpgradeState);
            Assert.False(session.Game.MyFtueManager.FtuePrefData.SetGetZombieUpGradeState);
            Assert.Equal(silver - 50, (int)profile.Currency.SilverCoins);
            // The second and third specials, shut while the first was taught, are open again.
            LabSpecialStructure[] circles = Scene.Get<LabSpecialStructure[]>(specials, "m_specials");
            Assert.True(circles[1].GetComponent<BoxCollider>().enabled && circles[2].GetComponent<BoxCollider>().enabled);

            // The weapon and armour tutorials wait for the pre-fight tutorial to unlock their tabs.
            Assert.True(session.Game.ISZombieWeaponFTUE && session.Game.ISZombieArmorFTUE);
            Assert.False(lab.TabButton(eStoreTab.Weapons).GetComponent<BoxCollider>().enabled);
            Assert.False(lab.TabButton(eStoreTab.Armors).GetComponent<BoxCollider>().enabled);
        }
    }

    /// <summary>
    /// Where a player stands after the tutorial fight and the store and upgrade tutorials: the
    /// tutorial fight won (recorded as its end records it) and the Stalker bought, on the league map.
    /// </summary>
    private static MenuScene PastTheFirstTutorials(GameSession a_session)
    {
        a_session.WinFirstFights(1);
        FtueDataHandler tutorial = a_session.Game.MyFtueManager.FtuePrefData;
        tutorial.SetGetResultFtue = tutorial.SetGetZombieStoreState = tutorial.SetGetZombieUpGradeState = false;
        MenuScene menu = FightTests.ReturningPlayer(a_session, false);
        a_session.Frames(60);
        Assert.Equal(eMenuStates.LEAGUE_SELECTION, menu.Menu.CurrentMenuState);
        return menu;
    }

    [Fact]
    public void ThePreFightRipOffWeaponArmourAndBoostTutorialsFollowInTheirFights()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            MenuScene menu = PastTheFirstTutorials(session);
            PrefightFtueManager preFight = Scene.Get<PrefightFtueManager>(menu.Tutorials, "m_prefightFtueManager");

            // fight_1's pre-fight: once the screen is in, a pointer at Fight and the store locked;
            // entering the fight ends the phase.
            PrefightScreenController screen = PrefightTests.PlayFight(session, menu, "fight_1");
            FtuePhaseBase first = Shown(preFight);
            Assert.IsType<FtuePrefightPhaseA>(first);
            CallToAction fightPointer = Scene.Get<CallToAction>(first, "m_ctaFight");
            Assert.True(RunUntil(session, () => fightPointer.StartCallToAction));
            Assert.False(Scene.Get<UIButton>(screen, "m_btnStore").GetComponent<BoxCollider>().enabled);
            Random.seed = 7;
            Scene.Click(Scene.Get<UIButton>(screen, "m_btnFight"));
            FightScene fight = FightScene.Enter(session);
            Assert.False(fightPointer.gameObject.activeSelf);
            Assert.Equal(1, DataSaveUtility.Instance.GetInt("FTUE_PREFIGHT_PHASE_OVER"));

            // fight_1: the first rip-off is taught, its two messages and then its QTE.
            Assert.True(fight.PlayUntil(() => fight.Lesson is RipPopPhase1));
            Assert.True(fight.RunUntil(() => fight.Lesson is RipPopPhase2));
            FightTests.KnockOutAndRipOff(fight, true);
            Assert.True(fight.RunUntil(() => fight.State == eInGameStates.RESULT_SCREEN));
            Assert.Contains(eInGameStates.PLAYER1_WIN_FIGHT, fight.States);
            Assert.Equal(1, session.Game.CurrentFightMode.RipOffCount);
            Assert.False(session.Game.ISRipOffFTUE);
            Assert.False(session.Game.MyFtueManager.FtuePrefData.SetGetRipOffFtue);

            // fight_2's pre-fight unlocks the weapon and armour buttons, with a message.
            FightTests.ResultToLab(session, out menu);
            Scene.Click(menu.TopBar.Button("m_backBtn"));
            session.Frames(30);
            screen = PrefightTests.PlayFight(session, menu, "fight_2");
            preFight = Scene.Get<PrefightFtueManager>(menu.Tutorials, "m_prefightFtueManager");
            FtuePhaseBase unlock = Scene.Get<List<FtuePhaseBase>>(preFight, "m_phaseList")[1];
            Assert.True(RunUntil(session, () => Shown(preFight) is FtuePrefightPhaseC));
            Assert.True(session.Game.MyFtueManager.FtuePrefData.SetGetArmorWeaponPre);
            Assert.Equal(I2.Loc.ScriptLocalization.Get("W&A_UNLOCKED"), Scene.Get<UILabel>(Scene.Get<LeagueUnlockMsgController>(unlock, "m_msgController"), "m_label").text);
            Assert.True(Scene.Get<UIButton>(screen, "m_playerWeaponBtn").gameObject.activeSelf);
            Assert.False(Scene.Get<UIButton>(screen.PrefightBoostHandler, "m_normalBoostPl").gameObject.activeSelf);
            Assert.Equal(2, DataSaveUtility.Instance.GetInt("FTUE_PREFIGHT_PHASE_OVER"));

            // The armour button opens the lab, its weapon and armour tabs pointed at. The weapons'
            // tab starts the weapon tutorial: the cheapest weapon's card, the coins for it, its
            // purchase, then OK.
            PlayerProfile profile = session.Game.PlayerProfile;
            LabManagerController lab = menu.Menu.LabManagerController;
            ZombieStoreFtue labTutorial = Scene.Get<ZombieStoreFtue>(menu.Tutorials, "m_zombieStoreFtue");
            FtueManagerBase weapons = Scene.Get<ZombieWeaponFtueManager>(labTutorial, "m_zombieWeaponFtue");
            Scene.Click(Scene.Get<UIButton>(screen, "m_playerArmorBtn"));
            session.Frames(2);
            Assert.True(Scene.Get<CallToAction>(labTutorial, "m_weaponCall").StartCallToAction);
            Assert.True(Scene.Get<CallToAction>(labTutorial, "m_armorCall").StartCallToAction);
            Scene.Click(lab.TabButton(eStoreTab.Weapons));
            Assert.True(RunUntil(session, () => Shown(weapons) is WeaponFtuePhase1));
            string weaponKey = ((ZombieWeaponFtueManager)weapons).WeaponKey;
            Assert.True(RunUntil(session, () => Scene.Press(lab.Card<LabEquipmentItemStructure>(weaponKey).gameObject)));
            Assert.True(RunUntil(session, () => Shown(weapons) is WeaponFtuePhase2 && session.Game.MyFtueManager.FtuePrefData.SetGetZombieWeaponCurrency));
            Scene.Click(lab.EquipmentBuyButton("m_unlockBuyBtnSoft"));
            Assert.True(RunUntil(session, () => Shown(weapons) is WeaponFtuePhase3));
            FtuePhaseBase weaponDone = Shown(weapons);
            Assert.True(RunUntil(session, () => Scene.Press(Scene.Get<GameObject>(weaponDone, "m_okButton"))));
            Assert.True(profile.Inventory.WeaponMgr.GetWeaponFromKey(weaponKey).IsPurchased);
            Assert.False(session.Game.ISZombieWeaponFTUE);

            // Back to the list, the armours' tab starts the armour tutorial: its card, the gold
            // for it, its purchase, then OK.
            FtueManagerBase armours = Scene.Get<ZombieArmorFtueManager>(labTutorial, "m_zombieArmorFtue");
            Scene.Click(menu.TopBar.Button("m_backBtn"));
            session.Frames(2);
            Scene.Click(lab.TabButton(eStoreTab.Armors));
            Assert.True(RunUntil(session, () => Shown(armours) is ArmorFtuePhase1));
            Assert.True(RunUntil(session, () => Scene.Press(lab.Card<LabEquipmentItemStructure>("stalker_1_armor_1").gameObject)));
            Assert.True(RunUntil(session, () => Shown(armours) is ArmorFtuePhase2 && session.Game.MyFtueManager.FtuePrefData.SetGetZombieArmorCurrency));
            Scene.Click(lab.EquipmentBuyButton("m_unlockBuyBtnHard"));
            FtuePhaseBase armourDone = Shown(armours);
            Assert.True(RunUntil(session, () => Scene.Press(Scene.Get<GameObject>(armourDone, "m_okButton"))));
            Assert.True(RunUntil(session, () => Shown(armours) == null));
            Equipment armour = profile.Inventory.ArmorMgr.GetArmorFromKey("stalker_1_armor_1");
            Assert.True(armour.IsPurchased);
            Assert.False(session.Game.ISZombieArmorFTUE);
            Assert.False(session.Game.MyFtueManager.FtuePrefData.SetGetZombieArmorState || session.Game.MyFtueManager.FtuePrefData.SetGetZombieWeaponState);

            // Back on fight_2's pre-fight, the fight is won, which opens the second league:
            // fight_3's pre-fight unlocks the boosts, with a message.
            Scene.Click(menu.TopBar.Button("m_backBtn"));
            session.Frames(2);
            Scene.Click(menu.TopBar.Button("m_backBtn"));
            session.Frames(30);
            Assert.Equal(eMenuStates.PRE_FIGHT, menu.Menu.CurrentMenuState);
            Random.seed = 7;
            Scene.Click(Scene.Get<UIButton>(screen, "m_btnFight"));
            fight = FightScene.Enter(session);
            FightTests.KnockOutAndRipOff(fight, false);
            Assert.True(fight.RunUntil(() => fight.State == eInGameStates.RESULT_SCREEN));
            FightTests.ResultToLab(session, out menu);
            Scene.Click(menu.TopBar.Button("m_backBtn"));
            FightInfo fight3 = menu.Screen<LeagueSelectionHandler>().LeageScreen.CurrentLeague.FightsInLeague[0];
            Assert.True(RunUntil(session, () => !Scene.Get<GameObject>(fight3, "m_lockIcon").activeSelf));
            screen = PrefightTests.PlayFight(session, menu, "fight_3");
            preFight = Scene.Get<PrefightFtueManager>(menu.Tutorials, "m_prefightFtueManager");
            Assert.True(RunUntil(session, () => DataSaveUtility.Instance.GetBool("FTUE_BOOST_UNLOCKED")));
            Assert.IsType<FtuePrefightPhaseC>(Shown(preFight));
            Assert.True(Scene.Get<UIButton>(screen.PrefightBoostHandler, "m_normalBoostPl").gameObject.activeSelf);
            Assert.Equal(I2.Loc.ScriptLocalization.Get("BOOST_FTUE01"), Scene.Get<UILabel>(Scene.Get<LeagueUnlockMsgController>(Shown(preFight), "m_msgController"), "m_label").text);
        }
    }
}
