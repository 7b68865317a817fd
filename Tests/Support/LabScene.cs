using UnityEngine;

/// <summary>
/// The lab (store) as the menu scene holds it, once the menu has filled its store controller: the
/// store's New, Zombies and Weapons/Armours screens under the LAB screen, with their pages in their
/// states' order; the tab bar (one button a store tab, in tab order) with the class buttons (one a
/// zombie class, in class order) as the part the lists show and the pages hide; the card prefabs
/// the lists copy; the zombie pages' tab bars; and the pages' buy, upgrade and recharge buttons
/// pointed at their handlers.
/// Then helpers that find what a test presses.
/// </summary>
internal static class LabScene
{
    public static void Build(LabController a_screen, LabManagerController a_store)
    {
        // The store's controller stays at the scene's root; its screens are the LAB screen's.
        foreach (Transform part in new[] { a_store.LabZombieScreenController.transform, a_store.LabEquipmentScreenController.transform,
            a_store.NewStateController.transform, a_store.OptionsController.transform })
            part.parent = a_screen.transform;
        // The tab bar, with the class buttons, is the lab's common part: the lists show it, an
        // item's page hides it.
        GameObject common = a_store.OptionsController.gameObject;
        LabZombieScreenController zombies = a_store.LabZombieScreenController;
        Scene.Get<LabClassSelector>(a_store, "m_zombieClassSelector").transform.parent = common.transform;

        LabTabButton[] tabs = new LabTabButton[(int)eStoreTab.Max];
        for (int i = 0; i < tabs.Length; i++)
        {
            tabs[i] = Scene.Fill(Scene.Add<LabTabButton>("Tab" + (eStoreTab)i, a_store.OptionsController.gameObject));
            tabs[i].gameObject.AddComponent<BoxCollider>();
            Scene.Set(tabs[i], "m_labItemType", (eStoreTab)i);
        }
        Scene.Set(a_store.OptionsController, "m_labButtons", tabs);
        Scene.Set(a_store.OptionsController, "m_nextBtn", tabs[(int)eStoreTab.Next].gameObject);
        LabClassSelector classes = Scene.Get<LabClassSelector>(a_store, "m_zombieClassSelector");
        LabClassButton[] classButtons = Scene.Get<LabClassButton[]>(classes, "m_classBtnGO");
        for (int i = 0; i < classButtons.Length; i++)
        {
            Scene.Set(classButtons[i], "m_type", (GalneLin.eZombieType)i);
            classButtons[i].gameObject.AddComponent<BoxCollider>();
        }

        foreach (Component part in new Component[] { zombies.m_labSelectionScreenController, zombies.m_labStatsScreenController, zombies.m_labBioController,
            Scene.Get<LabEquipmentselectionScreen>(a_store.LabEquipmentScreenController, "m_labEquipmentSelectionScreenController"),
            Scene.Get<LabEquipmentStatsScreenController>(a_store.LabEquipmentScreenController, "m_labStatsScreenController"),
            Scene.Get<NewSelectionController>(a_store.NewStateController, "m_labSelectionScreenController"), Scene.Get<LabZombieStatsController>(a_store.NewStateController, "m_labStatsScreenController"),
            Scene.Get<LabZombieBioController>(a_store.NewStateController, "m_labBioController"), Scene.Get<LabEquipmentStatsScreenController>(a_store.NewStateController, "m_labEquipDetailController") })
            Scene.Set(part, "m_commonRoot", common);

        LabZombieItemStructure zombieCard = Card<LabZombieItemStructure>("ZombieCard");
        // A zombie card's highlight, which the store tutorial plays on the cards of the class it
        // shows.
        PlayAnimationSet.AnimationSlot highlight = new PlayAnimationSet.AnimationSlot { m_IsPlayWithSet = false };
        highlight.m_Animation.m_tweener.Add(zombieCard.gameObject.AddComponent<TweenScale>());
        Scene.Set(zombieCard.gameObject.AddComponent<PlayAnimationSet>(), "m_animations", new[] { highlight });
        LabEquipmentItemStructure equipmentCard = Card<LabEquipmentItemStructure>("EquipmentCard");
        // An equipment card's bar names its stat.
        Scene.Set(equipmentCard, "m_upgradeBar", new UpgradeBarStructure[] { Scene.Fill(Scene.Add<LabEquipmentUpgradeStructure>("StatBar", equipmentCard.gameObject)) });

        Scene.Set(zombies, "m_ZombieScreens", new[] { zombies.m_labSelectionScreenController.gameObject, zombies.m_labStatsScreenController.gameObject, zombies.m_labBioController.gameObject });
        Scene.Set(zombies.m_labSelectionScreenController, "m_zombiePrefAbs", zombieCard.gameObject);

        LabEquipmentController equipment = a_store.LabEquipmentScreenController;
        LabEquipmentselectionScreen equipmentList = Scene.Get<LabEquipmentselectionScreen>(equipment, "m_labEquipmentSelectionScreenController");
        Scene.Set(equipment, "m_EquipmentScreens", new[] { equipmentList.gameObject, Scene.Get<LabEquipmentStatsScreenController>(equipment, "m_labStatsScreenController").gameObject });
        Scene.Set(equipmentList, "m_equipmentPrefAbs", equipmentCard.gameObject);

        NewStateController news = a_store.NewStateController;
        NewSelectionController newList = Scene.Get<NewSelectionController>(news, "m_labSelectionScreenController");
        Scene.Set(news, "m_newScreens", new[] { newList.gameObject, Scene.Get<LabZombieStatsController>(news, "m_labStatsScreenController").gameObject,
            Scene.Get<LabZombieBioController>(news, "m_labBioController").gameObject, Scene.Get<LabEquipmentStatsScreenController>(news, "m_labEquipDetailController").gameObject });
        Scene.Set(newList, "m_zombiePrefAbs", zombieCard.gameObject);
        Scene.Set(newList, "m_equipmentPrefAbs", equipmentCard.gameObject);

        foreach (LabZombieStatsController stats in new[] { zombies.m_labStatsScreenController, Scene.Get<LabZombieStatsController>(news, "m_labStatsScreenController") })
        {
            // An owned zombie's equip button.
            Scene.Get<ZombieStatsScreenToggleController>(stats, "m_taggleScreenController").Button("m_equipPurchased").AddComponent<BoxCollider>();
            LabZombieHealthUpgradeController health = Scene.Get<LabZombieHealthUpgradeController>(stats, "m_healthController");
            Target(health, "m_buyBtnSoftHealthPowerUpgrade", health, nameof(health.OnUpgradeClicked));
            Target(health, "m_buyBtnHardHealthPowerUpgrade", health, nameof(health.OnUpgradeNowClicked));
            Target(health, "m_stopTimerBtn", health, nameof(health.OnStopTimerClicked));
            LABZombieBrainPowerUpgradeController brainPower = Scene.Get<LABZombieBrainPowerUpgradeController>(stats, "m_brainPowerController");
            StatTabs(health, brainPower, Scene.Get<LabZombieSpecialHandler>(stats, "m_specialHandler"));
            ZombieBattleUSeUpgradeController panel = Scene.Get<ZombieBattleUSeUpgradeController>(brainPower, "m_upgradePanel");
            Target(panel, "m_buyBtnEnergyUnLocked", brainPower, nameof(brainPower.OnBuyClick));
            Target(panel, "m_rechargeBtn", brainPower, nameof(brainPower.OnRechargeClick));
            // Shown when the brain-power meter is pressed.
            panel.gameObject.SetActive(false);
        }
        foreach (LabEquipmentStatsScreenController stats in new[] { Scene.Get<LabEquipmentStatsScreenController>(equipment, "m_labStatsScreenController"), Scene.Get<LabEquipmentStatsScreenController>(news, "m_labEquipDetailController") })
        {
            LabEquipmentDamageUpgradeController damage = Scene.Get<LabEquipmentDamageUpgradeController>(stats, "m_damageController");
            Target(damage, "m_buyBtnSoftDamageProtectionUpgrade", damage, nameof(damage.OnUpgradeClicked));
            Target(damage, "m_buyBtnHardDamageProtectionUpgrade", damage, nameof(damage.OnUpgradeNowClicked));
            Target(damage, "m_stopTimerBtn", damage, nameof(damage.OnStopTimerClicked));
            LabEquipmentBattleUseUpgradeController battleUse = Scene.Get<LabEquipmentBattleUseUpgradeController>(stats, "m_battleUseController");
            Target(battleUse, "m_rechargeBtnEnergy", battleUse, nameof(battleUse.OnBattleUseRechargeClicked));
        }
    }

    /// <summary>
    /// A zombie page's tab bar: its brain-power meter, health bar and specials are its tabs, in
    /// ZombieLabel.ZombieTab order and then the specials' (each circle with its own special's id),
    /// each pressed as a whole.
    /// </summary>
    private static void StatTabs(LabZombieHealthUpgradeController a_health, LABZombieBrainPowerUpgradeController a_brainPower, LabZombieSpecialHandler a_specials)
    {
        ZombieLabel energy = Scene.Get<StatsButtonUpdate>(Scene.Get<BattleUseStructure>(a_brainPower, "m_battleUseMeter"), "m_statsButtonUpData").gameObject.AddComponent<ZombieLabel>();
        ZombieLabel health = Scene.Get<UpgradeBarStructure>(a_health, "m_healthBarStructure").gameObject.AddComponent<ZombieLabel>();
        Scene.Set(health, "m_tab", ZombieLabel.ZombieTab.HEALTH);
        System.Collections.Generic.List<TabButton> tabs = new System.Collections.Generic.List<TabButton> { energy, health };
        LabSpecialStructure[] specials = Scene.Get<LabSpecialStructure[]>(a_specials, "m_specials");
        for (int i = 0; i < specials.Length; i++)
        {
            LabSpecialStructure special = specials[i];
            Scene.Set(special, "m_spId", (LabZombieSpecialHandler.eSpecialsID)i);
            SPTapButton tab = special.gameObject.AddComponent<SPTapButton>();
            GameObject line = new GameObject("Line");
            line.transform.parent = special.transform;
            Scene.Set(tab, "m_LineObject", line);
            tabs.Add(tab);
        }
        Scene.Set(a_health._controller, "m_tabs", tabs.ToArray());
    }

    /// <summary>The buy button in a_owner's field a_button runs a_target when pressed.</summary>
    private static void Target(Component a_owner, string a_button, MonoBehaviour a_target, string a_method)
    {
        Scene.OnClick(Scene.Get<UIBuyBtnHandler>(a_owner, a_button), a_target, a_method);
    }

    /// <summary>
    /// Presses through the lab from the bottom bar's lab button: the zombie's class, its card and
    /// its silver buy button; the lab stays open on the zombie's page.
    /// </summary>
    public static void BuyZombie(GameSession a_session, MenuScene a_menu, GalneLin.eZombieType a_class, string a_key)
    {
        LabManagerController lab = a_menu.Menu.LabManagerController;
        Scene.Click(a_menu.BottomBar.Button("m_labBtn"));
        a_session.Frames(2);
        Scene.Click(lab.ClassButton(a_class));
        Scene.Click(lab.Card<LabZombieItemStructure>(a_key));
        Scene.Click(Scene.Get<UIBuyBtnHandler>(Scene.Get<ZombieStatsScreenToggleController>(lab.ZombiePage(), "m_taggleScreenController"), "m_softNonPurchased"));
    }

    /// <summary>The class button (Brute, Mauler, Stalker) above the lab's card lists.</summary>
    public static LabClassButton ClassButton(this LabManagerController a_lab, GalneLin.eZombieType a_class)
    {
        return Scene.Get<LabClassButton[]>(Scene.Get<LabClassSelector>(a_lab, "m_zombieClassSelector"), "m_classBtnGO")[(int)a_class];
    }

    /// <summary>The tab button of a store tab.</summary>
    public static LabTabButton TabButton(this LabManagerController a_lab, eStoreTab a_tab)
    {
        return Scene.Get<LabTabButton[]>(a_lab.OptionsController, "m_labButtons")[(int)a_tab];
    }

    /// <summary>The shown card of an item in the Zombies tab's or the Weapons/Armours tab's list.</summary>
    public static T Card<T>(this LabManagerController a_lab, string a_key) where T : LabItemStructure
    {
        Component list = typeof(T) == typeof(LabZombieItemStructure) ? (Component)a_lab.LabZombieScreenController.m_labSelectionScreenController
            : Scene.Get<LabEquipmentselectionScreen>(a_lab.LabEquipmentScreenController, "m_labEquipmentSelectionScreenController");
        foreach (T card in list.GetComponentsInChildren<T>())
            if (card.Key == a_key)
                return card;
        throw new System.InvalidOperationException("no shown card for " + a_key);
    }

    /// <summary>The Zombies tab's zombie page.</summary>
    public static LabZombieStatsController ZombiePage(this LabManagerController a_lab)
    {
        return a_lab.LabZombieScreenController.m_labStatsScreenController;
    }

    /// <summary>A buy button of the Weapons/Armours tab's item page.</summary>
    public static UIBuyBtnHandler EquipmentBuyButton(this LabManagerController a_lab, string a_button)
    {
        return Scene.Get<UIBuyBtnHandler>(Scene.Get<EquipmentScreenToggleController>(a_lab.EquipmentPage(), "m_taggleScreenController"), a_button);
    }

    /// <summary>The Weapons/Armours tab's item page.</summary>
    public static LabEquipmentStatsScreenController EquipmentPage(this LabManagerController a_lab)
    {
        return Scene.Get<LabEquipmentStatsScreenController>(a_lab.LabEquipmentScreenController, "m_labStatsScreenController");
    }

    /// <summary>A card prefab: pressed as a whole to open its item, with its equip button.</summary>
    private static T Card<T>(string a_name) where T : LabItemStructure
    {
        T card = Scene.Prefab<T>(a_name);
        card.gameObject.AddComponent<BoxCollider>();
        return card;
    }
}
