/*
 * Drives the lab through its screens with one GameSession per launch. OpenLab builds the menu and
 * clicks the bottom bar's lab button. Each test then clicks class buttons, cards and buy buttons,
 * found through Scene.Get by their serialized field names, and checks the profile's currency,
 * purchase flags and upgrades. Both tests close one session and open a second on the same data
 * folder, so what the first wrote is read back as a relaunch would. The tutorial is finished
 * before OpenLab because the lab button refuses clicks until then.
 */
using System.Linq;
using GalneLin;
using UnityEngine;
using Xunit;

/// <summary>The lab (store) jobs, through its screens from the bottom bar's lab button.</summary>
public class LabTests
{
    /// <summary>
    /// Builds a fresh menu scene and runs two frames before the click, then two more so the LAB
    /// state has taken hold. The assertion fails the test at once if the click did not reach LAB.
    /// a_menu hands the scene back for its bars and popups.
    /// </summary>
    private static LabManagerController OpenLab(GameSession a_session, out MenuScene a_menu)
    {
        a_menu = MenuScene.Build();
        a_session.Frames(2);
        Scene.Click(a_menu.BottomBar.Button("m_labBtn"));
        a_session.Frames(2);
        Assert.Equal(eMenuStates.LAB, a_menu.Menu.CurrentMenuState);
        return a_menu.Menu.LabManagerController;
    }

    /// <summary>
    /// Fetches the buy button held in a_owner's field named a_field, so each purchase below is a
    /// click on the real button.
    /// </summary>
    private static UIBuyBtnHandler BuyButton(Component a_owner, string a_field)
    {
        return Scene.Get<UIBuyBtnHandler>(a_owner, a_field);
    }

    [Fact]
    public void AZombieIsBoughtItsHealthUpgradeArrivesWithItsTimerAndTheDamageItShowedItsBrainPowerIsBoughtAndRechargedAndAnUnaffordableUpgradeIsRefused()
    {
        // Both sessions share one data folder. damage is declared outside them so the second
        // session can compare against what the first one saw.
        string folder = GameSession.NewDataFolder();
        int damage;
        using (GameSession session = new GameSession(folder))
        {
            session.FinishTutorial();
            MenuScene menu;
            LabManagerController lab = OpenLab(session, out menu);
            PlayerProfile profile = session.Game.PlayerProfile;
            CurrencyHolder purse = profile.Currency;
            // The zombie object behind the stalker_1 config, kept so later asserts see its state
            // change in place.
            Zombie stalker = profile.ZombieConfigMgr.GetZombieConfigByKey("stalker_1").MyZombie;

            Scene.Click(lab.ClassButton(eZombieType.STALKER));
            Scene.Click(lab.Card<LabZombieItemStructure>("stalker_1"));
            LabZombieStatsController page = lab.ZombiePage();
            // Buying with silver from the page's toggle controller also selects the zombie. The
            // purse then holds 400 silver, the starting point for the costs traced below.
            Scene.Click(BuyButton(Scene.Get<ZombieStatsScreenToggleController>(page, "m_taggleScreenController"), "m_softNonPurchased"));
            Assert.True(stalker.IsPurchased);
            Assert.Same(stalker, profile.ZombieConfigMgr.SelectedZombieConfig.MyZombie);
            Assert.Equal(400, (int)purse.SilverCoins);

            LabZombieHealthUpgradeController health = Scene.Get<LabZombieHealthUpgradeController>(page, "m_healthController");
            UpgradeBase upgrade = stalker.NextHealthUpgrade;
            int before = stalker.Health;
            // The health panel's damage bar previews the damage the upgrade brings with it.
            UpgradeBarStructure damageBar = Scene.Get<UpgradeBarStructure>(health, "m_damageBarStructure");
            // The preview is a fraction of the bar, so it is scaled by the config's maximum and
            // rounded: a fill of 0.5 against a maximum of 100 would read as 50.
            damage = Mathf.RoundToInt(Scene.Get<UISprite>(damageBar, "m_nextBar").fillAmount * session.Game.MenuConfigObj.MaxDamageProgressBarValue);
            Assert.True(damage > stalker.Damage);
            // The health upgrade costs 50 silver (400 to 350). It is marked purchased at once, but
            // its effect waits for delivery.
            Scene.Click(BuyButton(health, "m_buyBtnSoftHealthPowerUpgrade"));
            Assert.Equal(350, (int)purse.SilverCoins);
            Assert.True(upgrade.IsPurchased);
            // Runs one step fewer than the delivery timer's value, so the upgrade must still be
            // pending. The two further steps below carry it past the timer.
            session.Frames((int)upgrade.DeliveryTimer - 1, 1f);
            Assert.False(upgrade.IsDelivered);
            session.Frames(2, 1f);
            Assert.True(upgrade.IsDelivered);
            Assert.True(stalker.Health > before);
            // Delivery raises health and sets damage to exactly the previewed value, and the bar's
            // label shows the same number.
            Assert.Equal(damage, stalker.Damage);
            Assert.Equal(damage.ToString(), Scene.Get<UILabel>(damageBar, "m_labValue").text);

            // Two slots spent, as two fights spend them; the meter opens the brain-power panel.
            stalker.BrainPowerFilledSlots = 1;
            // The meter's StatsButtonUpdate child is the clickable part that opens the brain-power
            // upgrade panel.
            Scene.Click(Scene.Get<BattleUseStructure>(Scene.Get<LABZombieBrainPowerUpgradeController>(page, "m_brainPowerController"), "m_battleUseMeter")
                .GetComponentInChildren<StatsButtonUpdate>());
            ZombieBattleUSeUpgradeController panel = Scene.Get<ZombieBattleUSeUpgradeController>(Scene.Get<LABZombieBrainPowerUpgradeController>(page, "m_brainPowerController"), "m_upgradePanel");
            // Unlocking the next level costs 150 silver (350 to 200). It lifts the total to 4
            // slots and adds one filled slot, taking 1 to 2.
            Scene.Click(BuyButton(panel, "m_buyBtnEnergyUnLocked"));
            Assert.Equal(4, stalker.CurrentLevelTotalSlots);
            Assert.Equal(2, stalker.BrainPowerFilledSlots);
            Assert.Equal(200, (int)purse.SilverCoins);
            // Recharging fills the remaining two slots up to the total of 4 for 20 silver (200 to
            // 180).
            Scene.Click(BuyButton(panel, "m_rechargeBtn"));
            Assert.Equal(4, stalker.BrainPowerFilledSlots);
            Assert.Equal(180, (int)purse.SilverCoins);

            // The first special's upgrades (40, 80, then 120 silver): the third is past the purse.
            LabZombieSpecialHandler specials = Scene.Get<LabZombieSpecialHandler>(page, "m_specialHandler");
            // Selecting the first special card makes the handler's upgrade button act on
            // stalker.SpecialList[0].
            Scene.Click(Scene.Get<LabSpecialStructure[]>(specials, "m_specials")[0]);
            SpecialMove special = stalker.SpecialList[0];
            Scene.Click(BuyButton(specials, "m_spUpgradeBtn"));
            Scene.Click(BuyButton(specials, "m_spUpgradeBtn"));
            // The two upgrades take 40 and 80 silver: 180 - 120 = 60.
            Assert.Equal(60, (int)purse.SilverCoins);
            string level = special.CurrentUpgrade.Key;
            // The third costs 120, more than the 60 left, so the level key and the purse stay
            // unchanged and the insufficient-currency popup is shown instead.
            Scene.Click(BuyButton(specials, "m_spUpgradeBtn"));
            Assert.Equal(level, special.CurrentUpgrade.Key);
            Assert.Equal(60, (int)purse.SilverCoins);
            Assert.IsType<InsufficientCurrencyPopup>(menu.Popups.CurrentPopup);
        }
        using (GameSession second = new GameSession(folder))
        {
            // A new session on the same folder reads back the delivered damage, so the upgrade was
            // saved and not only held in memory.
            Assert.Equal(damage, second.Game.PlayerProfile.ZombieConfigMgr.GetZombieConfigByKey("stalker_1").MyZombie.Damage);
        }
    }

    /// <summary>Buys, equips, upgrades and recharges one weapon or armour from its tab.</summary>
    private static Equipment BuyEquipUpgradeAndRecharge(GameSession a_session, MenuScene a_menu, eStoreTab a_tab, string a_key)
    {
        // Expects the lab to be open already. One frame after the tab click lets the card list be
        // built before a card is clicked.
        LabManagerController lab = a_menu.Menu.LabManagerController;
        Scene.Click(lab.TabButton(a_tab));
        a_session.Frames(1);
        Scene.Click(lab.Card<LabEquipmentItemStructure>(a_key));
        LabEquipmentStatsScreenController page = lab.EquipmentPage();
        // The soft unlock button buys the item; the lab's SelectedEquipment is then that item,
        // which the key check confirms.
        Scene.Click(BuyButton(Scene.Get<EquipmentScreenToggleController>(page, "m_taggleScreenController"), "m_unlockBuyBtnSoft"));
        Equipment item = lab.LabManager.SelectedEquipment;
        Assert.Equal(a_key, item.Key);
        Assert.True(item.IsPurchased);

        LabEquipmentDamageUpgradeController damage = Scene.Get<LabEquipmentDamageUpgradeController>(page, "m_damageController");
        // The hard-currency damage upgrade moves the item to upgrade level index 1.
        Scene.Click(BuyButton(damage, "m_buyBtnHardDamageProtectionUpgrade"));
        Assert.Equal(1, item.CurrentUpgrade.LevelIndex);

        // Two slots spent, as two fights spend them.
        item.BattleSlots = 1;
        LabEquipmentBattleUseUpgradeController battleUse = Scene.Get<LabEquipmentBattleUseUpgradeController>(page, "m_battleUseController");
        // The bar's StatsButtonUpdate is clicked before the recharge button; the recharge click
        // then fills BattleSlots up to the level's total.
        Scene.Click(Scene.Get<BattleUseStructure>(battleUse, "m_upgradeBarStructure").GetComponentInChildren<StatsButtonUpdate>());
        Scene.Click(BuyButton(battleUse, "m_rechargeBtnEnergy"));
        Assert.Equal(item.CurrentLevelTotalSlots, item.BattleSlots);
        // Back returns to the list so the next call can switch tabs. The item is returned so the
        // caller can check it is the one equipped.
        Scene.Click(a_menu.TopBar.Button("m_backBtn"));
        return item;
    }

    [Fact]
    public void AWeaponAndAnArmourAreBoughtEquippedUpgradedAndRechargedAndAMeleePackIsBoughtFromItsCard()
    {
        // A player past the tutorial at wrangler level 2 (the XP its fights give), which opens the
        // Mauler and so its melee pack's card, with coins won in fights.
        string folder = GameSession.NewDataFolder();
        // The first session only prepares the profile. The second reads it back as a relaunch,
        // with the tutorial already finished.
        using (GameSession first = new GameSession(folder))
        {
            first.FinishTutorial();
            first.Game.PlayerProfile.XpInfo.IncrementXP(100);
            first.Game.PlayerProfile.Currency.AddCurrency(eCurrencyType.CURRENCY_SILVER_COINS, 1000);
            first.Game.PlayerProfile.Currency.AddCurrency(eCurrencyType.CURRENCY_GOLD_COINS, 100);
            // Saving the currency explicitly puts the added coins into the stored profile before
            // the session closes.
            first.Game.PlayerProfile.SavePlayerCurrency();
        }
        using (GameSession session = new GameSession(folder))
        {
            MenuScene menu;
            LabManagerController lab = OpenLab(session, out menu);
            // Baseline count of logged lines containing Exception; the last assertion checks that
            // the whole flow adds none.
            int exceptions = session.Count("Exception");
            PlayerProfile profile = session.Game.PlayerProfile;
            Scene.Click(lab.ClassButton(eZombieType.STALKER));
            Scene.Click(lab.Card<LabZombieItemStructure>("stalker_1"));
            Scene.Click(BuyButton(Scene.Get<ZombieStatsScreenToggleController>(lab.ZombiePage(), "m_taggleScreenController"), "m_softNonPurchased"));
            PlayerZombieConfig stalker = profile.ZombieConfigMgr.SelectedZombieConfig;
            Scene.Click(menu.TopBar.Button("m_backBtn"));

            // Each bought item must end up equipped on the stalker's config, as the same object.
            Assert.Same(BuyEquipUpgradeAndRecharge(session, menu, eStoreTab.Weapons, "stalker_1_weapon_1"), stalker.MyWeapon);
            Assert.Same(BuyEquipUpgradeAndRecharge(session, menu, eStoreTab.Armors, "stalker_1_armor_1"), stalker.MyArmor);

            // Back on the Zombies tab after a weapon's and an armour's pages, the tab shows its list.
            Scene.Click(lab.TabButton(eStoreTab.Zombies));
            // The Zombies tab opens on its selection list, not on the last detail page.
            Assert.Equal(LabZombieScreenController.eZombieLabStates.SelectionScreen, lab.LabZombieScreenController.ZombieState);
            Scene.Click(lab.ClassButton(eZombieType.MAULER));
            session.Frames(1);
            // The Mauler card is picked by its melee pack key; Single fails the test if no card,
            // or more than one, matches.
            Scene.Click(lab.LabZombieScreenController.m_labSelectionScreenController.GetComponentsInChildren<LabZombieItemStructure>()
                .Single(card => card.MeleePackKey == "melee_pack_mauler_2"));
            int silver = profile.Currency.SilverCoins;
            Scene.Click(BuyButton(Scene.Get<ZombieStatsScreenToggleController>(lab.ZombiePage(), "m_taggleScreenController"), "m_softNonPurchased"));
            PlayerZombieConfig mauler = profile.ZombieConfigMgr.GetZombieConfigByKey("mauler_2");
            Assert.True(mauler.MyZombie.IsPurchased);
            Assert.Equal("mauler_2_weapon_1", mauler.MyWeapon.Key);
            Assert.True(mauler.MyWeapon.IsPurchased);
            // The pack costs 700 silver. It brings mauler_2 and its first weapon, both purchased,
            // with the weapon equipped on mauler_2.
            Assert.Equal(silver - 700, (int)profile.Currency.SilverCoins);

            // The Mauler's armour, bought on its page, is put on it; with the Stalker chosen
            // again, a look at that armour's page leaves it on the Mauler.
            profile.Currency.AddCurrency(eCurrencyType.CURRENCY_SILVER_COINS, 500);
            Scene.Click(menu.TopBar.Button("m_backBtn"));
            Scene.Click(lab.TabButton(eStoreTab.Armors));
            session.Frames(1);
            Scene.Click(lab.Card<LabEquipmentItemStructure>("mauler_2_armor_1"));
            // The purchase goes to mauler_2's config. Its MyArmor is kept so it can be compared by
            // reference at the end.
            Scene.Click(lab.EquipmentBuyButton("m_unlockBuyBtnSoft"));
            Equipment maulerArmour = mauler.MyArmor;
            Assert.Equal("mauler_2_armor_1", maulerArmour.Key);
            Scene.Click(menu.TopBar.Button("m_backBtn"));
            Scene.Click(lab.TabButton(eStoreTab.Zombies));
            Scene.Click(lab.ClassButton(eZombieType.STALKER));
            Scene.Click(lab.Card<LabZombieItemStructure>("stalker_1"));
            // m_equipPurchased makes stalker_1's config the selected one again.
            Scene.Click(Scene.Get<ZombieStatsScreenToggleController>(lab.ZombiePage(), "m_taggleScreenController").Button("m_equipPurchased"));
            Assert.Same(stalker, profile.ZombieConfigMgr.SelectedZombieConfig);
            Scene.Click(menu.TopBar.Button("m_backBtn"));
            Scene.Click(lab.TabButton(eStoreTab.Armors));
            Scene.Click(lab.ClassButton(eZombieType.MAULER));
            session.Frames(1);
            // Only the page is opened, with no buy click, and the armour must stay on mauler_2
            // rather than move to the selected stalker.
            Scene.Click(lab.Card<LabEquipmentItemStructure>("mauler_2_armor_1"));
            Scene.Click(menu.TopBar.Button("m_backBtn"));
            Assert.Same(maulerArmour, mauler.MyArmor);
            Assert.Equal(exceptions, session.Count("Exception"));
        }
    }
}
