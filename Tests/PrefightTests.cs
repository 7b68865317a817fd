/*
 * Drives the pre-fight screen through the menu as a player would. After the tutorial, the Stalker
 * is bought, and a fight's map icon and popup lead to the pre-fight screen, whose weapon and
 * armour buttons detour through the lab. One test checks that Fight loads the fight scene and
 * takes each battle-use cost from the zombie's brain power and the gear's battle slots. The other
 * checks that empty brain power opens the energy popup and changes nothing. The helpers return or
 * take the same MenuScene, so every click lands in one built menu.
 */
using System.Linq;
using GalneLin;
using UnityEngine;
using Xunit;

/// <summary>The pre-fight screen, from the league screen's fight popup to the fight.</summary>
public class PrefightTests
{
    /// <summary>A player past the tutorial who bought the Stalker in the lab, back on the league
    /// screen with its won fights' next one open.</summary>
    private static MenuScene WithAStalker(GameSession a_session)
    {
        a_session.FinishTutorial();
        MenuScene menu = MenuScene.Build();
        a_session.Frames(2);
        LabScene.BuyZombie(a_session, menu, eZombieType.STALKER, "stalker_1");
        // These two back presses and the 60 frames after them must bring the menu to league
        // selection. The assertion fails if the menu stops on any screen in between.
        Scene.Click(menu.TopBar.Button("m_backBtn"));
        Scene.Click(menu.TopBar.Button("m_backBtn"));
        a_session.Frames(60);
        Assert.Equal(eMenuStates.LEAGUE_SELECTION, menu.Menu.CurrentMenuState);
        return menu;
    }

    /// <summary>The fight's icon on the map, then Play on its popup.</summary>
    internal static PrefightScreenController PlayFight(GameSession a_session, MenuScene a_menu, string a_fight)
    {
        // Single throws unless exactly one map icon carries the fight's key, so a missing or
        // doubled fight fails here rather than clicking a wrong icon.
        Scene.Click(a_menu.Screen<LeagueSelectionHandler>().LeageScreen.CurrentLeague.FightsInLeague.Single(f => f.Fight.Key == a_fight));
        a_session.Frames(1);
        // IsType fails unless the opened popup is the fight-selection popup, and returns it typed
        // so its Play button can be clicked.
        Scene.Click(Assert.IsType<FightSelectionPopup>(a_menu.Popups.CurrentPopup).m_playBtn);
        a_session.Frames(30);
        Assert.Equal(eMenuStates.PRE_FIGHT, a_menu.Menu.CurrentMenuState);
        return a_menu.Screen<PreFightStateController>().ScreenController;
    }

    /// <summary>From the pre-fight screen's weapon or armour button: the lab on that tab, where the
    /// item is bought (and so equipped), then back.</summary>
    private static void BuyFromPrefight(GameSession a_session, MenuScene a_menu, string a_button, eStoreTab a_tab, string a_key)
    {
        LabManagerController lab = a_menu.Menu.LabManagerController;
        // The button is found by its field name on the pre-fight screen controller, so a_button
        // must match that field exactly.
        Scene.Click(Scene.Get<UIButton>(a_menu.Screen<PreFightStateController>().ScreenController, a_button));
        a_session.Frames(1);
        Assert.Equal(eMenuStates.LAB, a_menu.Menu.CurrentMenuState);
        Assert.Equal(a_tab, lab.LabManager.SelectedTab);
        Scene.Click(lab.Card<LabEquipmentItemStructure>(a_key));
        // The soft-currency unlock button sits inside the equipment page's toggle controller.
        // Clicking it buys the card selected just before.
        Scene.Click(Scene.Get<UIBuyBtnHandler>(Scene.Get<EquipmentScreenToggleController>(lab.EquipmentPage(), "m_taggleScreenController"), "m_unlockBuyBtnSoft"));
        // Two back presses leave the lab, and the check below requires that they end on the
        // pre-fight screen.
        Scene.Click(a_menu.TopBar.Button("m_backBtn"));
        Scene.Click(a_menu.TopBar.Button("m_backBtn"));
        a_session.Frames(30);
        Assert.Equal(eMenuStates.PRE_FIGHT, a_menu.Menu.CurrentMenuState);
    }

    [Fact]
    public void FromTheFightPopupThePrefightScreensWeaponAndArmourButtonsOpenTheLabAndFightTakesTheFightsBattleUses()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            MenuScene menu = WithAStalker(session);
            // The baseline is taken after setup, so only exceptions logged by the pre-fight flow
            // below can fail the last assertion.
            int exceptions = session.Count("Exception");
            PrefightScreenController screen = PlayFight(session, menu, "fight_2");
            BuyFromPrefight(session, menu, "m_playerWeaponBtn", eStoreTab.Weapons, "stalker_1_weapon_1");
            BuyFromPrefight(session, menu, "m_playerArmorBtn", eStoreTab.Armors, "stalker_1_armor_1");
            PlayerZombieConfig fighter = session.Game.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig;
            Assert.Equal("stalker_1_weapon_1", fighter.MyWeapon.Key);
            Assert.Equal("stalker_1_armor_1", fighter.MyArmor.Key);
            // Values are captured before Fight so that each can be compared after it, less the
            // fight's battle-use cost for that item.
            int brainPower = fighter.MyZombie.BrainPowerFilledSlots, weapon = fighter.MyWeapon.BattleSlots, armour = fighter.MyArmor.BattleSlots;
            FightModeBase fight = session.Game.CurrentFightMode;
            // Baseline for the load message; exactly one more load must follow the Fight click.
            int fightLoads = session.Count("level 'FIGHT_SCENE' loaded");

            Scene.Click(Scene.Get<UIButton>(screen, "m_btnFight"));
            session.Frames(60);

            Assert.Equal(fightLoads + 1, session.Count("level 'FIGHT_SCENE' loaded"));
            Assert.Equal("FIGHT_SCENE", Application.loadedLevelName);
            Assert.Equal(brainPower - fight.ZombieBattleUse, fighter.MyZombie.BrainPowerFilledSlots);
            Assert.Equal(weapon - fight.WeaponBattleUse, fighter.MyWeapon.BattleSlots);
            Assert.Equal(armour - fight.ArmorBattleUse, fighter.MyArmor.BattleSlots);
            Assert.Equal(exceptions, session.Count("Exception"));
        }
    }

    [Fact]
    public void AFightWhoseBrainPowerIsShortOpensTheEnergyPopupInstead()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            MenuScene menu = WithAStalker(session);
            Zombie stalker = session.Game.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie;
            // Its brain power spent, as three fights spend it.
            stalker.BrainPowerFilledSlots = 0;
            PrefightScreenController screen = PlayFight(session, menu, "fight_2");
            // This counts every log line naming FIGHT_SCENE, not only load messages, so any
            // mention of the scene after the click fails the equality below.
            int fightLoads = session.Count("FIGHT_SCENE");

            Scene.Click(Scene.Get<UIButton>(screen, "m_btnFight"));
            session.Frames(60);

            Assert.IsType<InsufficientEnergyPopup>(menu.Popups.CurrentPopup);
            Assert.Equal(fightLoads, session.Count("FIGHT_SCENE"));
            Assert.Equal(eMenuStates.PRE_FIGHT, menu.Menu.CurrentMenuState);
            // Brain power is still zero after 60 frames, so nothing was deducted or refilled.
            Assert.Equal(0, stalker.BrainPowerFilledSlots);
        }
    }
}
