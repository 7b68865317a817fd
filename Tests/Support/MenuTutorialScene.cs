using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The menu's tutorials as the menu scene holds them. MenuFTUEManager, which the menu tells of each
/// screen change, holds the pre-fight, league, result, lab and sunshine tutorials; the league and
/// sunshine ones belong to other jobs and hold no phases here. The pre-fight tutorial holds its four
/// phases; the result tutorial its two level-up phases; the lab's (ZombieStoreFtue) its store,
/// upgrade, weapon and armour managers, each with its phases in the order the code runs them. A phase holds its own messages, pointers and the
/// blockers over the stats page's tabs, so they go when it goes. Managers, phases, pointers and
/// dialog buttons are hidden until the code shows them.
/// </summary>
internal static class MenuTutorialScene
{
    public static void Build(MenuScene a_menu, MenuFTUEManager a_router)
    {
        GameObject root = a_router.gameObject;
        Scene.Set(a_router, "m_uiController", a_menu.Menu);
        Scene.Set(a_router, "m_prefightController", a_menu.Screen<PreFightStateController>());
        Scene.Set(a_router, "m_labManagerController", a_menu.Menu.LabManagerController);
        Scene.Set(a_router, "m_prefightFtueManager", PreFight(a_menu, root));
        Scene.Set(a_router, "m_leagueSelectionFtue", Scene.Add<LeagueSelectionFtueManager>("LeagueSelectionFtue", root));
        FtueSunshineManager sunshine = Scene.Add<FtueSunshineManager>("SunshineFtue", root);
        sunshine.gameObject.SetActive(false);
        Scene.Set(sunshine, "m_messageNpc", FightScene.DialogBox(sunshine.gameObject, null, null));
        Scene.Set(sunshine, "m_Achivement", a_menu.TopBar.Button("m_achievementsBtn"));
        Scene.Set(sunshine, "m_profile", a_menu.TopBar.Button("m_playerProfileBtn"));
        Scene.Set(a_router, "m_ftueSunshine", sunshine);
        Scene.Set(a_router, "m_resultFtue", Result(a_menu.Menu, root));
        Scene.Set(a_router, "m_zombieStoreFtue", Lab(a_menu, a_router));
    }

    /// <summary>
    /// The pre-fight tutorial, its phases in order: the Fight button's pointer (fight_1), the
    /// weapon and armour buttons' unlock (fight_2), the boosts' unlock (fight_3), then the weapon
    /// and armour pointers. They point at the pre-fight screen's own buttons, wait on its entry
    /// transition, and hide the buttons not unlocked yet.
    /// </summary>
    private static PrefightFtueManager PreFight(MenuScene a_menu, GameObject a_root)
    {
        PreFightStateController state = a_menu.Screen<PreFightStateController>();
        PrefightScreenController screen = state.ScreenController;
        UIButton fight = Scene.Get<UIButton>(screen, "m_btnFight"), store = Scene.Get<UIButton>(screen, "m_btnStore");
        GameObject weapon = Scene.Get<UIButton>(screen, "m_playerWeaponBtn").gameObject, armour = Scene.Get<UIButton>(screen, "m_playerArmorBtn").gameObject;
        GameObject normalBoost = Scene.Get<UIButton>(screen.PrefightBoostHandler, "m_normalBoostPl").gameObject, specialBoost = Scene.Get<UIButton>(screen.PrefightBoostHandler, "m_specialBoostPl").gameObject;
        PrefightFtueManager manager = Scene.Add<PrefightFtueManager>("PrefightFtue", a_root);

        FtuePrefightPhaseA first = FightScene.Phase<FtuePrefightPhaseA>("FightPointer", manager);
        Scene.Set(first, "m_handler", Hidden(weapon, armour, normalBoost, specialBoost));
        Scene.Set(first, "m_ctaFight", Pointer("FightPointer", first.gameObject, fight.gameObject));
        first.m_storBtn = store;
        FtuePrefightPhaseB icons = FightScene.Phase<FtuePrefightPhaseB>("EquipmentUnlock", manager);
        Scene.Set(icons, "m_boostHandler", Hidden(normalBoost, specialBoost));
        Scene.Set(icons, "m_equipmentIconHandler", Hidden(weapon, armour));
        FtuePrefightPhaseC boosts = FightScene.Phase<FtuePrefightPhaseC>("BoostUnlock", manager);
        Scene.Set(boosts, "m_boostHandler", Hidden(normalBoost, specialBoost));
        Scene.Set(boosts, "m_ctaNormalBoost", Pointer("NormalBoostPointer", boosts.gameObject, normalBoost));
        Scene.Set(boosts, "m_ctaSpecialBoost", Pointer("SpecialBoostPointer", boosts.gameObject, specialBoost));
        FtuePrefightPhaseD last = FightScene.Phase<FtuePrefightPhaseD>("EquipmentPointers", manager);
        foreach (FtuePhaseBase phase in new FtuePhaseBase[] { icons, boosts, last })
        {
            Scene.Set(phase, "m_ctaWeaponIcon", Pointer("WeaponPointer", phase.gameObject, weapon));
            Scene.Set(phase, "m_ctaArmorIcon", Pointer("ArmorPointer", phase.gameObject, armour));
        }
        foreach (FtuePhaseBase phase in new FtuePhaseBase[] { icons, boosts })
        {
            Scene.Set(phase, "m_fightCTA", Pointer("FightPointer", phase.gameObject, fight.gameObject));
            Scene.Set(phase, "m_fightBtn", fight);
            Scene.Set(phase, "m_storeBtn", store);
            Scene.Set(phase, "m_prefightScreenController", screen);
        }
        foreach (FtuePhaseBase phase in new FtuePhaseBase[] { first, icons, boosts })
        {
            Scene.Set(phase, "m_transitionController", Scene.Get<PreFightScreenTransitionController>(state, "m_screenTransition"));
            Scene.Fill(phase);
        }
        return manager;
    }

    /// <summary>What a phase hides until it shows it.</summary>
    private static ObjectActivationHandler Hidden(params GameObject[] a_objects)
    {
        return new ObjectActivationHandler { m_myObjects = a_objects.Select(a_object => new ObjectActivationGrp { m_object = a_object, m_enable = false }).ToArray() };
    }

    /// <summary>The result's tutorial: a message when the level-up popup opens, one when it closes.</summary>
    private static FtueResult Result(MainMenuUIController a_menu, GameObject a_root)
    {
        FtueResult result = Scene.Add<FtueResult>("ResultFtue", a_root);
        result.gameObject.SetActive(false);
        Scene.Set(result, "m_HideObj", new GameObject[0]);
        Scene.Set(result, "m_uicontroller", a_menu);
        foreach (FtuePhaseBase phase in new FtuePhaseBase[] { FightScene.Phase<FtueResultPhase1>("LevelUp", result), FightScene.Phase<FtueResultPhase2>("AfterLevelUp", result) })
        {
            Scene.Set(phase, "m_manager", result);
            Scene.Set(phase, "m_displayMessage", FightScene.DialogBox(phase.gameObject, null, null));
            GameObject box = Scene.Child(phase.gameObject, "ColliderBox");
            box.AddComponent<BoxCollider>();
            Scene.Set(phase, "m_colliderBox", box);
            Scene.Set(phase, "m_BG", Scene.Child(phase.gameObject, "BG"));
        }
        return result;
    }

    /// <summary>
    /// The lab's tutorial: the lab's tab buttons (with pointers at the weapon and armour tabs), the
    /// zombie list's grid, the top bar's buttons it locks, the back and Next buttons it points at,
    /// the class buttons' colliders, and its store and upgrade managers.
    /// </summary>
    private static ZombieStoreFtue Lab(MenuScene a_menu, MenuFTUEManager a_router)
    {
        LabManagerController lab = a_menu.Menu.LabManagerController;
        MenuTopBarController topBar = a_menu.TopBar;
        ZombieStoreFtue store = Scene.Add<ZombieStoreFtue>("ZombieStoreFtue", a_router.gameObject);
        store.gameObject.SetActive(false);
        Scene.Set(store, "m_menuFtueMag", a_router);
        Scene.Set(store, "m_ZombieNewButton", lab.TabButton(eStoreTab.New).gameObject);
        Scene.Set(store, "m_ZombieButton", lab.TabButton(eStoreTab.Zombies).gameObject);
        Scene.Set(store, "m_ZombieWeaponButton", lab.TabButton(eStoreTab.Weapons).gameObject);
        Scene.Set(store, "m_ZombieArmorButton", lab.TabButton(eStoreTab.Armors).gameObject);
        Scene.Set(store, "m_weaponCall", Pointer("WeaponPointer", store.gameObject, lab.TabButton(eStoreTab.Weapons).gameObject));
        Scene.Set(store, "m_armorCall", Pointer("ArmorPointer", store.gameObject, lab.TabButton(eStoreTab.Armors).gameObject));
        Scene.Set(store, "m_TopBarControl", lab.LabEquipmentScreenController);
        Scene.Set(store, "m_ZombieHealth", Scene.Get<LabZombieHealthUpgradeController>(lab.ZombiePage(), "m_healthController"));
        Scene.Set(store, "m_grid", Scene.Get<UIGrid>(lab.LabZombieScreenController.m_labSelectionScreenController, "m_gridZombies"));
        Scene.Set(store, "m_Achivement", topBar.Button("m_achievementsBtn"));
        Scene.Set(store, "m_profile", topBar.Button("m_playerProfileBtn"));
        Scene.Set(store, "m_iapStore", topBar.Button("m_storeBtn"));
        Scene.Set(store, "m_BackButton", topBar.Button("m_backBtn"));
        Scene.Set(store, "m_BackButtonCallToAction", Pointer("BackPointer", store.gameObject, topBar.Button("m_backBtn")));
        Scene.Set(store, "m_NextButton", lab.TabButton(eStoreTab.Next).gameObject);
        Scene.Set(store, "m_NextButtonCallToAction", Pointer("NextPointer", store.gameObject, lab.TabButton(eStoreTab.Next).gameObject));
        Scene.Set(store, "m_disableIconButton", Scene.Get<LabClassButton[]>(Scene.Get<LabClassSelector>(lab, "m_zombieClassSelector"), "m_classBtnGO")
            .Select(a_class => a_class.GetComponent<BoxCollider>()).ToArray());
        Scene.Set(store, "m_zombieStoreFtue", StoreTutorial(a_menu, a_router, store));
        Scene.Set(store, "m_zombieUpGradeFtue", UpgradeTutorial(a_menu, a_router, store));
        Scene.Set(store, "m_zombieWeaponFtue", WeaponTutorial(a_menu, a_router, store));
        Scene.Set(store, "m_zombieArmorFtue", ArmorTutorial(a_menu, a_router, store));
        return store;
    }

    /// <summary>
    /// The store tutorial: the zombie classes shown one tap at a time and the card to choose, the
    /// zombie's purchase on its page, then the hint to go on.
    /// </summary>
    private static ZombieStoreFtueManager StoreTutorial(MenuScene a_menu, MenuFTUEManager a_router, ZombieStoreFtue a_store)
    {
        LabManagerController lab = a_menu.Menu.LabManagerController;
        LabSelectionScreenController list = lab.LabZombieScreenController.m_labSelectionScreenController;
        ZombieStatsScreenToggleController buttons = Scene.Get<ZombieStatsScreenToggleController>(lab.ZombiePage(), "m_taggleScreenController");
        UIGrid grid = Scene.Get<UIGrid>(list, "m_gridZombies");
        ZombieStoreFtueManager manager = Scene.Add<ZombieStoreFtueManager>("StoreFtue", a_store.gameObject);
        manager.gameObject.SetActive(false);
        Scene.Set(manager, "m_zombieStoreFtue", a_store);
        Scene.Set(manager, "m_ToggleControl", buttons);

        StoreFtuePhaseA classes = FightScene.Phase<StoreFtuePhaseA>("Classes", manager);
        Scene.Set(classes, "m_menuFtueMag", a_router);
        Scene.Set(classes, "m_storeMamager", manager);
        Scene.Set(classes, "m_handler", new ObjectActivationHandler());
        Scene.Set(classes, "m_labSelControl", list);
        Scene.Set(classes, "m_grid", grid);
        Scene.Set(classes, "m_ScrollView", Scene.Get<UIScrollView>(list, "m_scrollView"));
        Scene.Set(classes, "m_centerOnChild", Scene.Get<UICenterOnChild>(Scene.Get<LabScrollController>(list, "m_labScrollController"), "m_centerOnChild"));
        Scene.Set(classes, "m_Animation", FightScene.Animation("ClassHighlights", classes.gameObject, 3, 0));
        Scene.Set(classes, "m_npcMessage", FightScene.DialogBox(classes.gameObject, null, null));
        GameObject ok = Button("OkButton", classes.gameObject);
        Scene.Set(classes, "m_OkButton", ok);
        Scene.Set(classes, "m_npcMessageFirst", FightScene.DialogBox(classes.gameObject, ok, null));
        Scene.Set(classes, "m_StoreBtnCollider", a_menu.TopBar.Button("m_storeBtn").GetComponent<BoxCollider>());
        Scene.Set(classes, "m_cardCTA", Pointer("CardPointer", classes.gameObject, null, true));

        StoreFtuePhase2 buy = FightScene.Phase<StoreFtuePhase2>("Buy", manager);
        Phase3 next = FightScene.Phase<Phase3>("Next", manager);
        Scene.Set(buy, "m_storeMamager", manager);
        Scene.Set(buy, "m_ZombieScreen", lab.LabZombieScreenController);
        Scene.Set(buy, "m_menuFtueMag", a_router);
        Scene.Set(buy, "m_npcMessage", FightScene.DialogBox(buy.gameObject, null, null));
        Scene.Set(buy, "m_npcMessage2", FightScene.DialogBox(buy.gameObject, null, null));
        Scene.Set(buy, "m_handler", new ObjectActivationHandler());
        Scene.Set(buy, "m_buyCallToAction", Pointer("BuyPointer", buy.gameObject, Scene.Get<UIBuyBtnHandler>(buttons, "m_softNonPurchased").gameObject));
        Scene.Set(buy, "m_grid", grid);
        Scene.Set(buy, "m_BioButton", Button(buttons.Button("m_bioNonPurchased")));
        Scene.Set(buy, "m_equipBioButton", Button(buttons.Button("m_bioEquip")));
        Blockers(buy);
        Scene.Set(buy, "m_phase3", next);
        Scene.Set(next, "m_storeMamager", manager);
        Scene.Set(next, "m_npcMessage", FightScene.DialogBox(next.gameObject, null, null));
        return manager;
    }

    /// <summary>
    /// The upgrade tutorial, one phase: the health upgrade bought, its timer skipped, the rating,
    /// then the first special's upgrade; and the coins' flight its grants play.
    /// </summary>
    private static ZombieUpGradeFtueManager UpgradeTutorial(MenuScene a_menu, MenuFTUEManager a_router, ZombieStoreFtue a_store)
    {
        LabZombieStatsController page = a_menu.Menu.LabManagerController.ZombiePage();
        ZombieStatsScreenToggleController buttons = Scene.Get<ZombieStatsScreenToggleController>(page, "m_taggleScreenController");
        LabZombieHealthUpgradeController health = Scene.Get<LabZombieHealthUpgradeController>(page, "m_healthController");
        LabZombieSpecialHandler specials = Scene.Get<LabZombieSpecialHandler>(page, "m_specialHandler");
        LabSpecialStructure[] specialButtons = Scene.Get<LabSpecialStructure[]>(specials, "m_specials");
        ZombieUpGradeFtueManager manager = Scene.Add<ZombieUpGradeFtueManager>("UpgradeFtue", a_store.gameObject);
        manager.gameObject.SetActive(false);
        Scene.Set(manager, "m_ToggleControl", buttons);
        Scene.Set(manager, "m_zombieStoreFtue", a_store);
        TweenTransform coins = Scene.Add<TweenTransform>("Coins", manager.gameObject);
        coins.gameObject.SetActive(false);
        coins.onFinished.Add(new EventDelegate(manager, nameof(manager.OnAnimOver)));
        Scene.Set(manager, "m_giveCoinEffect", coins);

        HealthUpgrade lesson = FightScene.Phase<HealthUpgrade>("Health", manager);
        Scene.Set(lesson, "m_menuFtueMag", a_router);
        Scene.Set(lesson, "m_UpGradeManager", manager);
        Scene.Set(lesson, "m_ZombieHealth", health);
        Scene.Set(lesson, "m_ZombieSpecial", specials);
        Scene.Set(lesson, "m_npcMessage", FightScene.DialogBox(lesson.gameObject, null, null));
        GameObject ok = Button("OkButton", lesson.gameObject);
        Scene.Set(lesson, "m_OkButton", ok);
        Scene.Set(lesson, "m_firstNpcMessage", FightScene.DialogBox(lesson.gameObject, ok, null));
        Scene.Set(lesson, "m_handler", new ObjectActivationHandler());
        Scene.Set(lesson, "m_UpgradebuyCallToAction", Pointer("BuyPointer", lesson.gameObject, Scene.Get<UIBuyBtnHandler>(health, "m_buyBtnSoftHealthPowerUpgrade").gameObject));
        Scene.Set(lesson, "m_Sp1BuyCallToAction", Pointer("SpecialBuyPointer", lesson.gameObject, Scene.Get<UIBuyBtnHandler>(specials, "m_spUpgradeBtn").gameObject));
        GameObject skipTimer = Scene.Get<UIBuyBtnHandler>(health, "m_stopTimerBtn").gameObject;
        Scene.Set(lesson, "m_SkipTimer", Pointer("SkipTimerPointer", lesson.gameObject, skipTimer));
        Scene.Set(lesson, "m_SkipTimerBtn", skipTimer);
        Scene.Set(lesson, "m_upgradeCashButton", Scene.Get<UIBuyBtnHandler>(health, "m_buyBtnHardHealthPowerUpgrade").gameObject);
        Scene.Set(lesson, "m_BioButton", Button(buttons.Button("m_bioEquip")));
        Scene.Set(lesson, "m_equipBioButton", Button(buttons.Button("m_bioPurchased")));
        // Pointers at the health bar, the brain-power meter and the first special.
        Scene.Set(lesson, "m_indicator", new[] { Pointer("HealthPointer", lesson.gameObject, Scene.Get<UpgradeBarStructure>(health, "m_healthBarStructure").gameObject),
            Pointer("EnergyPointer", lesson.gameObject, Scene.Get<BattleUseStructure>(Scene.Get<LABZombieBrainPowerUpgradeController>(page, "m_brainPowerController"), "m_battleUseMeter").gameObject),
            Pointer("SpecialPointer", lesson.gameObject, specialButtons[0].gameObject) });
        Scene.Set(lesson, "m_tabController", health._controller);
        Scene.Set(lesson, "m_sp2Button", specialButtons[1].gameObject);
        Scene.Set(lesson, "m_sp3Button", specialButtons[2].gameObject);
        Scene.Set(lesson, "m_EnergyButton", new GameObject[0]);
        Scene.Set(lesson, "m_zombieLabel", Scene.Get<UILabel>(page, "m_levelLabel"));
        Blockers(lesson);
        return manager;
    }

    /// <summary>
    /// The weapon tutorial: the cheapest weapon's card to choose, the coins for it and its purchase
    /// on its page, then the closing message with its OK button.
    /// </summary>
    private static ZombieWeaponFtueManager WeaponTutorial(MenuScene a_menu, MenuFTUEManager a_router, ZombieStoreFtue a_store)
    {
        ZombieWeaponFtueManager manager = Equipment<ZombieWeaponFtueManager>("WeaponFtue", a_menu, a_store);
        WeaponFtuePhase1 card = Card<WeaponFtuePhase1>(manager, a_menu, a_router);
        Scene.Set(card, "m_WeaponButton", a_menu.Menu.LabManagerController.TabButton(eStoreTab.Weapons).gameObject);
        Scene.Set(manager, "m_phase1", card);
        WeaponFtuePhase2 buy = FightScene.Phase<WeaponFtuePhase2>("Buy", manager);
        Scene.Set(buy, "m_StateControl", a_menu.Menu.LabManagerController.EquipmentPage());
        Scene.Set(buy, "m_callToAction", Pointer("BuyPointer", buy.gameObject, a_menu.Menu.LabManagerController.EquipmentBuyButton("m_unlockBuyBtnSoft").gameObject));
        WeaponFtuePhase3 done = FightScene.Phase<WeaponFtuePhase3>("Done", manager);
        Scene.Set(done, "m_DamageControl", Scene.Get<LabEquipmentDamageUpgradeController>(a_menu.Menu.LabManagerController.EquipmentPage(), "m_damageController"));
        Scene.Set(done, "m_DurabiltyControl", Scene.Get<LabEquipmentBattleUseUpgradeController>(a_menu.Menu.LabManagerController.EquipmentPage(), "m_battleUseController"));
        Scene.Set(done, "m_indecator", new CallToAction[0]);
        Closing(done);
        foreach (FtuePhaseBase phase in new FtuePhaseBase[] { buy, done })
        {
            Scene.Set(phase, "m_Manager", manager);
            Scene.Set(phase, "m_menuFtueMag", a_router);
            if (phase == buy)
                Scene.Set(phase, "m_npcMessage", FightScene.DialogBox(phase.gameObject, null, null));
        }
        return manager;
    }

    /// <summary>
    /// The armour tutorial: the tutorial armour's card to choose, then on its page the gold for
    /// it, its purchase, and the closing message with its OK button.
    /// </summary>
    private static ZombieArmorFtueManager ArmorTutorial(MenuScene a_menu, MenuFTUEManager a_router, ZombieStoreFtue a_store)
    {
        ZombieArmorFtueManager manager = Equipment<ZombieArmorFtueManager>("ArmorFtue", a_menu, a_store);
        Scene.Set(manager, "m_menuFtueMag", a_router);
        Card<ArmorFtuePhase1>(manager, a_menu, a_router);
        ArmorFtuePhase2 buy = FightScene.Phase<ArmorFtuePhase2>("Buy", manager);
        Scene.Set(buy, "m_Manager", manager);
        Scene.Set(buy, "m_menuFtueMag", a_router);
        Scene.Set(buy, "m_callToAction", Pointer("BuyPointer", buy.gameObject, a_menu.Menu.LabManagerController.EquipmentBuyButton("m_unlockBuyBtnHard").gameObject));
        Closing(buy);
        return manager;
    }

    /// <summary>
    /// An equipment tutorial's manager, hidden: its message, the item page's buttons whose state
    /// it follows, the equipment screens' back, and the coins' flight its grants play.
    /// </summary>
    private static T Equipment<T>(string a_name, MenuScene a_menu, ZombieStoreFtue a_store) where T : FtueManagerBase
    {
        T manager = Scene.Add<T>(a_name, a_store.gameObject);
        manager.gameObject.SetActive(false);
        Scene.Set(manager, "m_zombieStoreFtue", a_store);
        Scene.Set(manager, "m_npcMessage", FightScene.DialogBox(manager.gameObject, null, null));
        Scene.Set(manager, "m_toggleControl", Scene.Get<EquipmentScreenToggleController>(a_menu.Menu.LabManagerController.EquipmentPage(), "m_taggleScreenController"));
        Scene.Set(manager, "m_TopBarControl", a_menu.Menu.LabManagerController.LabEquipmentScreenController);
        Scene.Set(manager, "m_Event", new GameObject[0]);
        TweenTransform coins = Scene.Add<TweenTransform>("Coins", manager.gameObject);
        coins.gameObject.SetActive(false);
        coins.onFinished.Add(new EventDelegate(manager, "OnAnimOver"));
        Scene.Set(manager, "m_giveCoinEffect", coins);
        return manager;
    }

    /// <summary>An equipment tutorial's first phase: the card to choose in the equipment list.</summary>
    private static T Card<T>(FtueManagerBase a_manager, MenuScene a_menu, MenuFTUEManager a_router) where T : FtuePhaseBase
    {
        LabManagerController lab = a_menu.Menu.LabManagerController;
        LabEquipmentselectionScreen list = Scene.Get<LabEquipmentselectionScreen>(lab.LabEquipmentScreenController, "m_labEquipmentSelectionScreenController");
        T card = FightScene.Phase<T>("Card", a_manager);
        Scene.Set(card, "m_manager", a_manager);
        Scene.Set(card, "m_menuFtueMag", a_router);
        Scene.Set(card, "m_equipmentSelectionScreen", list);
        Scene.Set(card, "m_centerOnChild", Scene.Get<UICenterOnChild>(Scene.Get<LabScrollController>(list, "m_labScrollController"), "m_centerOnChild"));
        Scene.Set(card, "m_ScrollView", Scene.Get<UIScrollView>(list, "m_scrollView"));
        Scene.Set(card, "m_npcMessage", FightScene.DialogBox(card.gameObject, null, null));
        Scene.Set(card, "m_cardCTA", Pointer("CardPointer", card.gameObject, null, true));
        Scene.Set(card, "m_zombieButton", lab.TabButton(eStoreTab.Zombies).gameObject);
        return card;
    }

    /// <summary>A phase's closing message, its OK button brought in by the message's animation.</summary>
    private static void Closing(FtuePhaseBase a_phase)
    {
        GameObject ok = Button("OkButton", a_phase.gameObject);
        Scene.Set(a_phase, "m_okButton", ok);
        Scene.Set(a_phase, "m_npcMessage", FightScene.DialogBox(a_phase.gameObject, ok, null));
    }

    /// <summary>A phase's blockers over the stats page's brain-power, health and special tabs.</summary>
    private static void Blockers(FtuePhaseBase a_phase)
    {
        foreach (string field in new[] { "m_Energy", "m_Health", "m_Special" })
        {
            GameObject blocker = Scene.Child(a_phase.gameObject, field.Substring(2) + "Blocker");
            blocker.AddComponent<UIWidget>();
            blocker.AddComponent<BoxCollider>();
            Scene.Set(a_phase, field, blocker);
        }
    }

    /// <summary>A tutorial pointer at a_target, hidden unless a_shown, with its tween.</summary>
    private static CallToAction Pointer(string a_name, GameObject a_parent, GameObject a_target, bool a_shown = false)
    {
        CallToAction pointer = Scene.Add<CallToAction>(a_name, a_parent);
        pointer.m_Parent = a_target;
        pointer.m_tweener.m_tweener.Add(pointer.gameObject.AddComponent<TweenScale>());
        pointer.gameObject.SetActive(a_shown);
        return pointer;
    }

    /// <summary>A dialog's button, hidden until the dialog's animation brings it in.</summary>
    private static GameObject Button(string a_name, GameObject a_parent)
    {
        GameObject button = Scene.Child(a_parent, a_name);
        button.AddComponent<BoxCollider>();
        button.SetActive(false);
        return button;
    }

    /// <summary>An NGUI button: its UIButton and its collider.</summary>
    private static GameObject Button(GameObject a_button)
    {
        if (a_button.GetComponent<UIButton>() == null)
            a_button.AddComponent<UIButton>();
        if (a_button.GetComponent<BoxCollider>() == null)
            a_button.AddComponent<BoxCollider>();
        return a_button;
    }
}
