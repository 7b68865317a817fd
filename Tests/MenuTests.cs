/*
 * Drives the main menu through its top and bottom bars. The tests check menu states, active
 * screens, saved profile and config data, and log lines counted by the session. Tests that check
 * persistence run two sessions on one data folder. The localization language is static, so it is
 * reset to English around the relaunch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalneLin;
using UnityEngine;
using Xunit;

/// <summary>The menu's jobs that run through its screens: the bars, achievements, the inventory,
/// settings and the publisher's plug-ins.</summary>
public class MenuTests
{
    [Fact]
    public void TheBarsButtonsOpenTheirScreensBackReturnsAndTheLabAndStoreOpenOnlyAfterTheSecondFight()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            MenuScene menu = MenuScene.Build();
            session.Frames(2);
            Assert.Equal(eMenuStates.LEAGUE_SELECTION, menu.Menu.CurrentMenuState);
            GameObject back = menu.TopBar.Button("m_backBtn");
            // On the league screen the back button is hidden. It is fetched once and reused after
            // each screen opens.
            Assert.False(back.activeInHierarchy);

            var presses = new List<Tuple<GameObject, eMenuStates>>
            {
                Tuple.Create(menu.BottomBar.Button("m_settingsBtn"), eMenuStates.SETTINGS),
                Tuple.Create(menu.BottomBar.Button("m_gachaBtn"), eMenuStates.HANGOUT),
                Tuple.Create(menu.TopBar.Button("m_achievementsBtn"), eMenuStates.ACHIEVEMENTS),
                Tuple.Create(menu.TopBar.Button("m_inventoryBtn"), eMenuStates.GACHA_INVENTORY),
            };
            // Each button must switch the menu state and show its screen. Back must return to
            // league selection and hide that screen, so all four start from the same point.
            foreach (Tuple<GameObject, eMenuStates> press in presses)
            {
                Scene.Click(press.Item1);
                session.Frames(1);
                Assert.Equal(press.Item2, menu.Menu.CurrentMenuState);
                Assert.True(menu.Screens[press.Item2].gameObject.activeSelf);
                Scene.Click(back);
                session.Frames(1);
                Assert.Equal(eMenuStates.LEAGUE_SELECTION, menu.Menu.CurrentMenuState);
                Assert.False(menu.Screens[press.Item2].gameObject.activeSelf);
            }

            // Before the tutorial is finished, clicks on the lab and store buttons are refused,
            // and Scene.Click throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => Scene.Click(menu.BottomBar.Button("m_labBtn")));
            Assert.Throws<InvalidOperationException>(() => Scene.Click(menu.TopBar.Button("m_storeBtn")));

            session.FinishTutorial();
            // The menu is rebuilt so its bars pick up the finished tutorial.
            menu = menu.Reload(session);
            Scene.Click(menu.BottomBar.Button("m_labBtn"));
            session.Frames(1);
            Assert.Equal(eMenuStates.LAB, menu.Menu.CurrentMenuState);
            Scene.Click(menu.TopBar.Button("m_backBtn"));
            session.Frames(1);
            Scene.Click(menu.TopBar.Button("m_storeBtn"));
            session.Frames(1);
            // The store button leads to the in-app purchase state.
            Assert.Equal(eMenuStates.IN_APP_PURCHASE_SERVER, menu.Menu.CurrentMenuState);
        }
    }

    [Fact]
    public void AWeaponAndAnUpgradeBoughtInTheLabUnlockTheirAchievementsWhoseRewardsAreClaimedOnceAndStayClaimed()
    {
        string folder = GameSession.NewDataFolder();
        // Keys of the achievements that buying a weapon and its first upgrade must unlock.
        string[] unlocked = { "ach_weapon_first", "ach_upgrades_1" };
        using (GameSession session = new GameSession(folder))
        {
            session.FinishTutorial();
            MenuScene menu = MenuScene.Build();
            session.Frames(2);
            LabManagerController lab = menu.Menu.LabManagerController;
            // stalker_1 is bought first, and back then returns to the lab list so the weapons tab
            // can be opened.
            LabScene.BuyZombie(session, menu, eZombieType.STALKER, "stalker_1");
            Scene.Click(menu.TopBar.Button("m_backBtn"));
            Scene.Click(lab.TabButton(eStoreTab.Weapons));
            session.Frames(1);
            Scene.Click(lab.Card<LabEquipmentItemStructure>("stalker_1_weapon_1"));
            Scene.Click(Scene.Get<UIBuyBtnHandler>(Scene.Get<EquipmentScreenToggleController>(lab.EquipmentPage(), "m_taggleScreenController"), "m_unlockBuyBtnSoft"));
            // The soft damage upgrade after the weapon purchase unlocks both achievements.
            Scene.Click(Scene.Get<UIBuyBtnHandler>(Scene.Get<LabEquipmentDamageUpgradeController>(lab.EquipmentPage(), "m_damageController"), "m_buyBtnSoftDamageProtectionUpgrade"));
            AchievementManager achievements = session.Game.AchievementMgr;
            Assert.All(unlocked, key => Assert.True(achievements.GetAchievementForKey(key).IsAchievementUnlocked));

            // Thirty frames let the unlock popup appear. The purse is read before claiming so the
            // rewards can be added to it.
            session.Frames(30);
            AchievementUnlockPopupController popup = Assert.IsType<AchievementUnlockPopupController>(menu.Popups.CurrentPopup);
            CurrencyHolder purse = session.Game.PlayerProfile.Currency;
            int silver = purse.SilverCoins, gold = purse.GoldCoins;
            int rewardSilver = unlocked.Sum(key => achievements.GetAchievementForKey(key).Rewards.SilverCoins);
            // A negative gold reward counts as zero here: a reward of -1 gold adds nothing to the
            // expected total.
            int rewardGold = unlocked.Sum(key => Math.Max(0, achievements.GetAchievementForKey(key).Rewards.GoldCoins));
            // The claim button is found by child name under the popup. One claim pays both
            // rewards, and the popup is gone within 60 frames.
            Scene.Click(popup.transform.Find("ClaimButton").gameObject);
            session.Frames(60);
            Assert.Null(menu.Popups.CurrentPopup);
            Assert.Equal(silver + rewardSilver, (int)purse.SilverCoins);
            Assert.Equal(gold + rewardGold, (int)purse.GoldCoins);

            // On the achievements screen the claimed ones offer no claim button.
            Scene.Click(menu.TopBar.Button("m_achievementsBtn"));
            session.Frames(30);
            // Only rows for the two unlocked keys are checked. Each is Complete with its button
            // hidden, and the unchanged silver shows nothing was paid twice.
            foreach (AchievementObj row in menu.Screens[eMenuStates.ACHIEVEMENTS].GetComponentsInChildren<AchievementObj>().Where(r => unlocked.Contains(r.SetAchivmentBase.Key)))
            {
                Assert.Equal(AchievementObj.AcievementStateNum.Complete, row.CurrentState);
                Assert.False(Scene.Get<UIButton>(row, "m_button").gameObject.activeInHierarchy);
            }
            Assert.Equal(silver + rewardSilver, (int)purse.SilverCoins);
        }
        using (GameSession second = new GameSession(folder))
        {
            // The claimed flags are read back in a new session on the same folder.
            Assert.All(unlocked, key => Assert.True(second.Game.AchievementMgr.GetAchievementForKey(key).IsRewardClaimed));
        }
    }

    [Fact]
    public void TheInventoryScreenPostsItsNoticesEachTimeItIsShown()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            MenuScene menu = MenuScene.Build();
            session.Frames(2);
            // The notification panel's list is read from its singleton's private field so the
            // posted notices can be counted.
            List<Notification> notices = Scene.Get<List<Notification>>(NotificationPanel.GetNotification, "m_NotificationPanel");
            for (int shown = 1; shown <= 2; shown++)
            {
                Scene.Click(menu.TopBar.Button("m_inventoryBtn"));
                session.Frames(1);
                Assert.Equal(eMenuStates.GACHA_INVENTORY, menu.Menu.CurrentMenuState);
                // Each showing adds two notices: 2 after the first, 4 after the second.
                Assert.Equal(2 * shown, notices.Count);
                Scene.Click(menu.TopBar.Button("m_backBtn"));
                session.Frames(1);
            }
        }
    }

    [Fact]
    public void SettingsChangedOnTheSettingsScreenTakeEffectAndComeBackAfterARelaunchAndSignInStaysSignedOut()
    {
        string folder = GameSession.NewDataFolder();
        using (GameSession session = new GameSession(folder))
        {
            MenuScene menu = MenuScene.Build();
            session.Frames(2);
            Scene.Click(menu.BottomBar.Button("m_settingsBtn"));
            session.Frames(1);
            SettingsEventReceiver controls = menu.Screens[eMenuStates.SETTINGS].GetComponentInChildren<SettingsEventReceiver>();
            // Each slider value is set, and then its change handler is called directly.
            Scene.Get<UISlider>(controls, "m_sfxSlider").value = 0.25f;
            controls.OnSFXChanges();
            Scene.Get<UISlider>(controls, "m_musicSlider").value = 0.5f;
            controls.OnMusicChanged();
            foreach (string field in new[] { "m_voiceOverToggleController", "m_upgradesToggleController", "m_energyToggleController" })
                Scene.Click(Scene.Get<SettingsOnOffBtnController>(controls, field).Button("m_onBtn"));
            Scene.Click(controls.Button("m_gameServices"));
            session.Frames(1);
            // Sign-in stays off, and the label keeps the localized log-in text.
            Assert.False(GameServices.Instance.IsUserAuthenticated);
            Assert.Equal(I2.Loc.ScriptLocalization.Get("KEY_LOG_IN"), Scene.Get<UILabel>(controls, "m_googleLabel").text);
            Scene.Click(menu.Screen<SettingsController>().m_tabController.Tabs[(int)eSettingStates.LANGUAGE]);
            // Picking French sets both the game config's language and the localization manager's
            // current language.
            Scene.Click(menu.Screens[eMenuStates.SETTINGS].GetComponentInChildren<LanguageTabController>().Tabs[(int)eLanguages.French]);

            Assert.Equal(0.25f, MasterAudio.MasterVolumeLevel);
            Assert.Equal(0.5f, MasterAudio.PlaylistMasterVolume);
            Assert.True(MasterAudio.GrabGroup("voiceovers").isMuted);
            Assert.Equal(eLanguages.French, session.Game.CurrentGameConfig.Language);
            Assert.Equal("French", I2.Loc.LocalizationManager.CurrentLanguage);
        }
        // The language is reset before the relaunch, so French can only come back from the saved
        // config. It is reset again after the session so later tests start in English.
        I2.Loc.LocalizationManager.CurrentLanguage = "English";
        using (GameSession second = new GameSession(folder))
        {
            GameConfig config = second.Game.CurrentGameConfig;
            Assert.Equal(0.25f, config.Sfx);
            Assert.Equal(0.25f, MasterAudio.MasterVolumeLevel);
            Assert.Equal(0.5f, MasterAudio.PlaylistMasterVolume);
            Assert.False(config.VoiceOver);
            // Auto-post keeps its value, since its toggle was not pressed.
            Assert.True(config.Notification.AutoPost);
            Assert.False(config.Notification.Upgrade);
            Assert.False(config.Notification.Energy);
            Assert.Equal("French", I2.Loc.LocalizationManager.CurrentLanguage);
            // The voiceovers group's mute is checked after the menu is built and has run two
            // frames.
            MenuScene.Build();
            second.Frames(2);
            Assert.True(MasterAudio.GrabGroup("voiceovers").isMuted);
        }
        I2.Loc.LocalizationManager.CurrentLanguage = "English";
    }

    [Fact]
    public void ThePluginsStartWithThisGamesEntryEventsReachTheLogOnlyWithItsAnalyticsFlagAndDataComesFromTheirFiles()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            // A first launch logs the firstLaunch analytics event exactly once.
            Assert.Equal(1, session.Count("Analytics : firstLaunch = firstLaunch"));
            MenuScene menu = MenuScene.Build();
            session.Frames(2);

            // The game variable rate_us_var is "1", so the rate-us button keeps its collider.
            Assert.True(menu.BottomBar.Button("m_rateUsBtn").GetComponent<BoxCollider>().enabled);
            // The menu's start gives the store's products the pricing tool's quantities.
            Dictionary<string, int> quantities = session.Game.GetStoreProductList.ToDictionary(p => p.productID, p => p.m_qtyGiven);
            // The small gold pack gives 50 and the small silver pack gives 5000.
            Assert.Equal(50, quantities["gold_pack_small"]);
            Assert.Equal(5000, quantities["silver_pack_small"]);

            Scene.Click(menu.BottomBar.Button("m_settingsBtn"));
            // While analytics is enabled, a Settings press logs one analytics line.
            Assert.Equal(1, session.Count("Analytics : Main_Menu = Settings"));
            Scene.Click(menu.TopBar.Button("m_backBtn"));

            // The plug-ins manager's private static instance is reached by reflection, and its
            // isAnalyticsEnabled field is set to false.
            object plugins = typeof(ZalreLia.PluginsManager).GetField("m_instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
            plugins.GetType().GetField("isAnalyticsEnabled").SetValue(plugins, false);
            Scene.Click(menu.BottomBar.Button("m_settingsBtn"));
            // With the flag off, the second Settings press adds no log line, so the count stays at
            // 1.
            Assert.Equal(1, session.Count("Analytics : Main_Menu = Settings"));
        }
    }
}
