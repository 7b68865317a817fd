using System.Collections.Generic;
using GalneLin;
using UnityEngine;

/// <summary>
/// The menu scene as it loads: the main menu's controller with its bars, popup manager, lab store
/// and tutorials, and one screen object a menu state, each holding that state's controller, listed
/// in m_menuStateBaseGO. Built inactive and then shown, as a loaded scene wakes; the menu's own
/// Start then builds its state machine on the next frame.
/// </summary>
internal sealed class MenuScene
{
    public MainMenuUIController Menu;
    public MenuTopBarController TopBar;
    public BottomButtonController BottomBar;
    public RG.POPUP.PopUpManager Popups;
    public MenuFTUEManager Tutorials;
    public readonly Dictionary<eMenuStates, GalneLin.UIControllerBase> Screens = new Dictionary<eMenuStates, GalneLin.UIControllerBase>();
    private GameObject m_root;

    public static MenuScene Build()
    {
        MenuScene scene = new MenuScene();
        Scene.Shared.Clear();
        // The inventory screen comes before the menu's controller in the scene, so it has started
        // (and found the notification panel) before the menu's start hides it.
        GameObject inventory = new GameObject(eMenuStates.GACHA_INVENTORY.ToString());
        // So do the lab's store, which the menu may open on, and the menu's tutorial router, so it
        // listens before the menu reports its first screen.
        GameObject lab = new GameObject("LabStore");
        GameObject tutorials = new GameObject("MenuFTUEManager");
        GameObject root = scene.m_root = new GameObject("(Main Menu)");
        root.SetActive(false);
        foreach (GameObject first in new[] { inventory, lab, tutorials })
            first.transform.parent = root.transform;
        scene.Menu = root.AddComponent<MainMenuUIController>();
        scene.Menu.m_menuStateBaseGO = new List<MenuBaseObjects>();
        scene.Popups = Scene.Add<RG.POPUP.PopUpManager>("PopUpManager", root);
        scene.TopBar = Scene.Add<MenuTopBarController>("TopBar", root);
        scene.TopBar.m_xpimgtween = Scene.Add<TweenScale>("XPGain", scene.TopBar.gameObject);
        scene.BottomBar = Scene.Add<BottomButtonController>("BottomBar", root);
        LabManagerController labStore = lab.AddComponent<LabManagerController>();
        NotificationPanel notices = Scene.Add<NotificationPanel>("NotificationPanel", root);
        Scene.Set(notices, "m_Notification", Scene.Prefab<Notification>("Notification").gameObject);
        Scene.Fill(notices);
        Scene.Shared.AddRange(new Component[] { scene.Menu, scene.Popups, scene.TopBar, scene.BottomBar, labStore,
            Scene.Add<AudioPlaylistController>("AudioPlaylist", root), Scene.Add<LeaguesVisibilioty>("Leagues", root),
            Scene.Add<LabClassSelector>("ClassSelector", labStore.gameObject), Scene.Add<ZombieEquipSoundHandler>("ZombieSounds", labStore.gameObject),
            Scene.Add<EquipmentEquipSoundHandler>("EquipmentSounds", labStore.gameObject) });
        // The lab store's screens nest deeper than the other parts.
        foreach (Component shared in Scene.Shared)
            if (shared != scene.Menu)
                Scene.Fill(shared, shared == labStore ? 8 : 3);
        Scene.Fill(scene.Menu);
        scene.TopBar.Button("m_backBtn").SetActive(false);
        PanBgTintController.PanBgTint[] tints = new PanBgTintController.PanBgTint[(int)eMenuStates.LAST];
        for (int i = 0; i < tints.Length; i++)
            tints[i] = new PanBgTintController.PanBgTint();
        Scene.Set(scene.Menu.PanBgTintController, "m_bgTint", tints);
        scene.Popup<FightSelectionPopup>("FightSelectionPopup", p => Scene.OnClick(p.m_playBtn, p, nameof(p.OnPlayClick)));
        scene.Popup<AchievementUnlockPopupController>("AchievementUnlockedPopup", p =>
        {
            // Three rows, the claim button, and the coins' flight whose end closes the popup.
            List<AchievementPopupItemCOntroller> rows = Scene.Get<List<AchievementPopupItemCOntroller>>(p, "m_uiAchievementList");
            for (int i = 0; i < 3; i++)
                rows.Add(Scene.Fill(Scene.Add<AchievementPopupItemCOntroller>("Row" + i, Scene.Get<UIGrid>(p, "m_grid").gameObject)));
            Scene.OnClick(Scene.Add<UIButton>("ClaimButton", p.gameObject), p, nameof(p.OnClaimClicked));
            Scene.Get<TweenTransform>(p, "m_goldTransform").onFinished.Add(new EventDelegate(p, nameof(p.OnTweenAnimEnd)));
        });
        scene.Popup<InsufficientEnergyPopup>("InsufficientEnergyPopup", p =>
        {
            ZombieBattleUSeUpgradeController panel = Scene.Get<ZombieBattleUSeUpgradeController>(p, "m_zombieBrainPowerController");
            Scene.OnClick(Scene.Get<UIBuyBtnHandler>(panel, "m_buyBtnEnergyUnLocked"), p, nameof(p.OnBuyClick));
            Scene.OnClick(Scene.Get<UIBuyBtnHandler>(panel, "m_rechargeBtn"), p, nameof(p.OnRechargeClick));
            Scene.OnClick(Scene.Get<UIBuyBtnHandler>(panel, "m_freeRefillBtnEnergy"), p, nameof(p.OnFreeRefillClick));
        });
        scene.Popup<WranglerInvitePopupController>("WranglerInvitePopupController", p =>
        {
            UIButton play = Scene.Get<UIButton>(p, "m_btnPlay");
            play.gameObject.AddComponent<BoxCollider>();
            play.onClick.Add(new EventDelegate(p, "OnPlayCLicked"));
        });
        scene.Popup<LeagueChampionPopupController>("LeagueChampionPopupController", p =>
        {
            // The first crown's card sits in the grid; the others are made from the card prefab.
            // A card's claim button and the end of its coins' flight (off until a claim plays it)
            // point at the card.
            LeagueChampionPopupItemController[] cards = { Scene.Prefab<LeagueChampionPopupItemController>("CrownCard"),
                Scene.Fill(Scene.Add<LeagueChampionPopupItemController>("CrownCard", Scene.Get<UIGrid>(p, "m_grid").gameObject)) };
            foreach (LeagueChampionPopupItemController card in cards)
            {
                Scene.OnClick(card.Button("m_btnRewardGo").transform, card, nameof(card.OnRewardClaimed));
                TweenTransform flight = Scene.Get<TweenTransform>(card, "m_tweenTransform");
                flight.enabled = false;
                flight.onFinished.Add(new EventDelegate(card, nameof(card.OnTweenAnimEnd)));
            }
            Scene.Set(p, "m_crownPopupItemPrefab", cards[0].gameObject);
            Scene.Set(p, "m_initialItem", cards[1].gameObject);
        });
        // The boost popup: its tab bar on the popup's own object, where the pre-fight screen looks
        // for it, with one tab a normal boost of the data (five), its buy button, and the pointer's
        // turn, whose end shows the pressed tab's boost.
        BoostTabController boostBar = Scene.Prefab<BoostTabController>("BoostIAPPopup");
        BoostTabbutton[] boostTabs = new BoostTabbutton[5];
        for (int i = 0; i < boostTabs.Length; i++)
        {
            boostTabs[i] = Scene.Fill(Scene.Add<BoostTabbutton>("BoostTab" + i, boostBar.gameObject));
            boostTabs[i].gameObject.AddComponent<BoxCollider>();
        }
        Scene.Set(boostBar, "m_tabs", boostTabs);
        // No tab is the current one until the popup picks one.
        boostBar.m_currentTab = null;
        Scene.OnClick(Scene.Get<UIBuyBtnHandler>(boostBar, "m_normalBuyBtn"), boostBar, nameof(boostBar.OnPurchaseNormalClicked));
        Scene.Get<TweenRotation>(boostBar, "m_tweenRotation").onFinished.Add(new EventDelegate(boostBar, nameof(boostBar.OnTweenRotationOver)));
        scene.Popup("BoostIAPPopup", null, Scene.Fill(boostBar.gameObject.AddComponent<BoostIAPPopup>()));
        scene.Popup<InsufficientCurrencyPopup>("InsufficientCurrencyPopup");
        scene.Popup<FreeRechargePopup>("FreeRechargePopup");
        scene.Popup<PopUpMessageOneBtn>("PopUpMessageOneBtn");
        scene.Popup<Processing>("ProcessingPop");
        scene.Popup<MoveUnlockPopupController>("MoveUnlock");
        scene.Popup<WranglerLvlUpPopupController>("WranglerLvlUp");
        scene.Popup<ExitConfirmationPopupController>("ExitConfirmationPopup");

        scene.Screen<LeagueSelectionHandler>(eMenuStates.LEAGUE_SELECTION, LeagueScene.Build);
        scene.Screen<DailyBonusController>(eMenuStates.DAILY_BONUS);
        scene.Screen<SettingsController>(eMenuStates.SETTINGS, Settings);
        scene.Screen<SocialController>(eMenuStates.HANGOUT);
        scene.Screen<IAPStateController>(eMenuStates.IN_APP_PURCHASE_SERVER, CoinsStore);
        AchievementObj achievement = Scene.Prefab<AchievementObj>("Achievement");
        achievement.gameObject.AddComponent<BoxCollider>();
        Scene.Set(scene.Screen<AchievementController>(eMenuStates.ACHIEVEMENTS), "m_achievementObj", achievement.gameObject);
        scene.Screen<GachaController>(eMenuStates.GACHA_INVENTORY, null, inventory);
        scene.Screen<PreFightStateController>(eMenuStates.PRE_FIGHT, PreFight);
        LabScene.Build(scene.Screen<LabController>(eMenuStates.LAB), labStore);
        scene.Screen<NewResultScreenController>(eMenuStates.RESULT, Result);
        scene.Screen<SunshineAnimation>(eMenuStates.SUNSHINE_ANIM);
        scene.Screen<AchievementPopupStateController>(eMenuStates.ACHIEVEMENT_POPUP_SCREEN);

        // The screens whose states never hide them are saved hidden in the scene.
        foreach (eMenuStates hidden in new[] { eMenuStates.ACHIEVEMENTS, eMenuStates.SUNSHINE_ANIM, eMenuStates.ACHIEVEMENT_POPUP_SCREEN })
            scene.Screens[hidden].gameObject.SetActive(false);
        MenuTutorialScene.Build(scene, scene.Tutorials = tutorials.AddComponent<MenuFTUEManager>());
        root.SetActive(true);
        // A buy button is an NGUI button itself.
        foreach (UIBuyBtnHandler buy in root.GetComponentsInChildren<UIBuyBtnHandler>())
        {
            buy.m_button = buy.GetComponent<UIButton>() ?? buy.gameObject.AddComponent<UIButton>();
            if (buy.GetComponent<BoxCollider>() == null)
                buy.gameObject.AddComponent<BoxCollider>();
        }
        return scene;
    }

    /// <summary>A screen object with its state's controller; a_parts adds what the screen holds
    /// besides, before the rest is filled.</summary>
    private T Screen<T>(eMenuStates a_state, System.Action<T> a_parts = null, GameObject a_object = null) where T : GalneLin.UIControllerBase
    {
        T controller = a_object != null ? a_object.AddComponent<T>() : Scene.Add<T>(a_state.ToString(), m_root);
        if (a_parts != null)
            a_parts(controller);
        Scene.Fill(controller);
        MenuBaseObjects entry = new MenuBaseObjects();
        entry.m_menuState = a_state;
        entry.m_menuStateBaseGO = controller.gameObject;
        Menu.m_menuStateBaseGO.Add(entry);
        Screens[a_state] = controller;
        return controller;
    }

    /// <summary>
    /// The coins store's screen: its tab buttons (gold, silver, free, more games), one product
    /// screen a tab with its product card prefab, and the coin materials.
    /// </summary>
    private static void CoinsStore(IAPStateController a_store)
    {
        IAPTabControl tabs = Scene.Add<IAPTabControl>("Tabs", a_store.gameObject);
        IAPTabButton[] buttons = new IAPTabButton[(int)eIAPTabs.Max];
        string[] fields = { "m_GoldButton", "m_SilverButton", "m_FreeButton", "m_MoreGameButton" };
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i] = Scene.Fill(Scene.Add<IAPTabButton>(((eIAPTabs)i).ToString(), tabs.gameObject));
            buttons[i].gameObject.AddComponent<BoxCollider>();
            Scene.Set(buttons[i], "m_tabButton", (eIAPTabs)i);
            Scene.Set(a_store, fields[i], buttons[i].gameObject);
        }
        Scene.Set(tabs, "m_tabs", buttons);
        Scene.Set(a_store, "m_IAPTabcontrol", tabs);
        StoreItem card = Scene.Prefab<StoreItem>("StoreCard");
        card.gameObject.AddComponent<BoxCollider>();
        StoreScreen[] screens = new StoreScreen[(int)eIAPTabs.MoreGames];
        for (int i = 0; i < screens.Length; i++)
        {
            screens[i] = Scene.Add<StoreScreen>(((eIAPTabs)i) + "Screen", a_store.gameObject);
            screens[i].m_ScreenType = (eIAPTabs)i;
            Scene.Set(screens[i], "m_IAPProduct", card.gameObject);
            Scene.Fill(screens[i]);
        }
        Scene.Set(a_store, "m_storeScreen", screens);
        Scene.Set(a_store, "m_GoldMaterial", new Material());
        Scene.Set(a_store, "m_SilverMaterial", new Material());
    }

    /// <summary>
    /// The settings screen: one tab and one page a settings page, the pages after the first saved
    /// hidden; the first page holds the sound, voice-over, notification and sign-in controls, each
    /// switch's on and off buttons pointed at the switch; the language page its tab bar, one tab a
    /// language in eLanguages order, which the controls hold.
    /// </summary>
    private static void Settings(SettingsController a_settings)
    {
        TabController tabBar = Scene.Add<TabController>("Tabs", a_settings.gameObject);
        SettingsTabButton[] tabs = new SettingsTabButton[(int)eSettingStates.MAX];
        SettingsScreenBase[] pages = new SettingsScreenBase[tabs.Length];
        for (int i = 0; i < tabs.Length; i++)
        {
            tabs[i] = Scene.Fill(Scene.Add<SettingsTabButton>("Tab" + (eSettingStates)i, tabBar.gameObject));
            tabs[i].gameObject.AddComponent<BoxCollider>();
            Scene.Set(tabs[i], "m_tabButton", (eSettingStates)i);
            pages[i] = Scene.Add<SettingsScreenBase>(((eSettingStates)i).ToString(), a_settings.gameObject);
            Scene.Set(pages[i], "m_screen", (eSettingStates)i);
            pages[i].gameObject.SetActive(i == 0);
        }
        Scene.Set(tabBar, "m_tabs", tabs);
        Scene.Set(a_settings, "m_tabController", tabBar);
        Scene.Set(a_settings, "m_tabScreens", pages);
        LanguageTabController languageBar = Scene.Add<LanguageTabController>("LanguageTabs", pages[(int)eSettingStates.LANGUAGE].gameObject);
        LanguageTabButton[] languages = new LanguageTabButton[(int)eLanguages.MAX];
        for (int i = 0; i < languages.Length; i++)
        {
            languages[i] = Scene.Fill(Scene.Add<LanguageTabButton>("Tab" + (eLanguages)i, languageBar.gameObject));
            languages[i].gameObject.AddComponent<BoxCollider>();
            Scene.Set(languages[i], "m_tabButton", (eLanguages)i);
        }
        Scene.Set(languageBar, "m_tabs", languages);
        SettingsEventReceiver controls = Scene.Add<SettingsEventReceiver>("Controls", pages[0].gameObject);
        Scene.Set(controls, "m_languageTabController", languageBar);
        Scene.Fill(controls);
        foreach (string field in new[] { "m_voiceOverToggleController", "m_autoPostToggleController", "m_upgradesToggleController", "m_energyToggleController", "m_fbController", "m_kamcordButton" })
        {
            SettingsOnOffBtnController toggle = Scene.Get<SettingsOnOffBtnController>(controls, field);
            Scene.OnClick(toggle.Button("m_onBtn").transform, toggle, nameof(toggle.OnBtnClick));
            Scene.OnClick(toggle.Button("m_offBtn").transform, toggle, nameof(toggle.OnBtnClick));
        }
        controls.Button("m_gameServices").AddComponent<BoxCollider>();
    }

    /// <summary>
    /// The pre-fight screen: its energy meter (the pre-fight kind, with its low-energy tweens), the
    /// brain-power drain's tween ends, its Fight, Store, weapon and armour buttons pointed at the
    /// screen's handlers, and its boost button at the boost handler's.
    /// </summary>
    private static void PreFight(PreFightStateController a_state)
    {
        PrefightScreenController screen = Scene.Add<PrefightScreenController>("PrefightScreen", a_state.gameObject);
        Scene.Set(screen, "m_energyPlRoot", Scene.Fill(Scene.Add<PrefightBattleUsestructure>("m_energyPlRoot", screen.gameObject)));
        Scene.Set(a_state, "m_prefightScreenController", Scene.Fill(screen));
        // The drain before a fight: each slot's tween reports its end, the flying effect its
        // arrival.
        BattleUseConsumtionAnimController drain = screen.m_consumptionAnimController;
        Scene.Get<TweenTransform>(drain, "m_tweenTransform").onFinished.Add(new EventDelegate(drain, nameof(drain.PlayBlastAtEnd)));
        foreach (TweenScale slot in Scene.Get<TweenScale[]>(drain, "m_tweenScaleAnim"))
            slot.onFinished.Add(new EventDelegate(drain, nameof(drain.OnBrainPowerAnimOver)));
        Scene.OnClick(Scene.Get<UIButton>(screen, "m_btnFight"), screen, nameof(screen.OnFightClicked));
        Scene.OnClick(Scene.Get<UIButton>(screen, "m_btnStore"), screen, nameof(screen.OnStoreClicked));
        Scene.OnClick(Scene.Get<UIButton>(screen, "m_playerWeaponBtn"), screen, nameof(screen.OnWeaponClicked));
        Scene.OnClick(Scene.Get<UIButton>(screen, "m_playerArmorBtn"), screen, nameof(screen.OnArmorClicked));
        PreFightBoostHandler boosts = screen.PrefightBoostHandler;
        Scene.OnClick(Scene.Get<UIButton>(boosts, "m_normalBoostPl"), boosts, nameof(boosts.NormalBoostClicked));
    }

    /// <summary>
    /// The result screen: its Next and rematch buttons, which come in last with the bottom
    /// buttons' animation, pointed at the screen's handlers; and its tutorial messages (the upgrade
    /// hint with its OK button, the weapon or armour hint with its store and later buttons), hidden
    /// until the screen shows one, their buttons until it plays.
    /// </summary>
    private static void Result(NewResultScreenController a_screen)
    {
        GameObject bottom = new GameObject("BottomButtons");
        bottom.transform.parent = a_screen.transform;
        bottom.SetActive(false);
        bottom.AddComponent<TweenScale>();
        AnimationsCustom coming = Scene.Add<AnimationsCustom>("BottomButtonsComing", a_screen.gameObject);
        coming.TweenAnimList.Add(new Anim { AnimGO = bottom, AnimType = eAnimationType.TweenScale, Parent = coming });
        Scene.Set(a_screen, "m_bottonBtnsComingAnim", coming);
        a_screen.m_nextBtn = Scene.Add<UIButton>("NextButton", bottom);
        Scene.OnClick(a_screen.m_nextBtn, a_screen, nameof(a_screen.OnNextClicked));
        UIButton rematch = Scene.Add<UIButton>("RematchButton", bottom);
        a_screen.m_rematchBtn = rematch;
        Scene.OnClick(rematch, a_screen, nameof(a_screen.OnRematchClicked));
        Scene.Set(a_screen, "m_rematchBtnRoot", rematch.gameObject);

        // The stars' flight to the top, for its three challenge bars: two tweens for the win's
        // bar, one for each other bar, and a star slot with its particles for each.
        AnimationsCustom stars = Scene.Add<AnimationsCustom>("StarsMovingToTop", a_screen.gameObject);
        UISprite[] slots = new UISprite[4];
        ParticlePlayController[] particles = new ParticlePlayController[slots.Length];
        for (int i = 0; i < slots.Length; i++)
        {
            GameObject star = Scene.Child(stars.gameObject, "Star" + i);
            star.AddComponent<TweenTransform>();
            stars.TweenAnimList.Add(new Anim { AnimGO = star, AnimType = eAnimationType.TweenTransform, Parent = stars });
            slots[i] = Scene.Add<UISprite>("TotalStar" + i, a_screen.gameObject);
            particles[i] = Scene.Fill(Scene.Add<ParticlePlayController>("StarParticles" + i, slots[i].gameObject));
        }
        Scene.Set(a_screen, "m_starMovingToTopAnim", stars);
        Scene.Set(a_screen, "m_sprTotalStars", slots);
        a_screen.m_particleStars = particles;

        // The coins' and XP's flight to the top bar, in the order the screen aims them (silver,
        // gold, XP), each reporting its arrival.
        AnimationsCustom toTopBar = Scene.Add<AnimationsCustom>("CurrencyMovingToTopBar", a_screen.gameObject);
        foreach (string arrival in new[] { nameof(a_screen.OnSilverCurrencyMovedToTopBar), nameof(a_screen.OnGoldCurrencyMovedToTopBar), nameof(a_screen.OnXPMovedToTopBar) })
        {
            TweenTransform flight = Scene.Child(toTopBar.gameObject, arrival).AddComponent<TweenTransform>();
            flight.onFinished.Add(new EventDelegate(a_screen, arrival));
            toTopBar.TweenAnimList.Add(new Anim { AnimGO = flight.gameObject, AnimType = eAnimationType.TweenTransform, Parent = toTopBar });
        }
        Scene.Set(a_screen, "m_currencyMovingToTopBar", toTopBar);

        // A hint's buttons come in with its body, which its first animation brings in.
        string[][] hints = { new[] { "m_upGradeMessage", "m_OkButton" }, new[] { "m_armorWeaponMessage", "m_storeButton", "m_laterButton" } };
        foreach (string[] hint in hints)
        {
            FTUEMessage message = FightScene.DialogBox(a_screen.gameObject, null, null);
            message.gameObject.SetActive(false);
            Scene.Set(a_screen, hint[0], message);
            GameObject body = new GameObject("Body");
            body.transform.parent = message.transform;
            body.SetActive(false);
            Scene.Get<PlayAnimationSet.AnimationSlot[]>(message.GetAnimation, "m_animations")[0].m_Animation.m_tweener.Add(body.AddComponent<TweenScale>());
            for (int i = 1; i < hint.Length; i++)
            {
                GameObject button = new GameObject(hint[i].Substring(2));
                button.transform.parent = body.transform;
                button.AddComponent<BoxCollider>();
                Scene.Set(a_screen, hint[i], button);
            }
        }
    }

    /// <summary>A popup the popup manager makes by its id, from its prefab (a_popup's, when the
    /// popup shares its object with other parts).</summary>
    private void Popup<T>(string a_id, System.Action<T> a_buttons = null, T a_popup = null) where T : RG.POPUP.PopUp
    {
        RG.POPUP.PopUpManager.PopUpType type = new RG.POPUP.PopUpManager.PopUpType();
        T popup = a_popup ?? Scene.Prefab<T>(a_id);
        if (a_buttons != null)
            a_buttons(popup);
        Scene.Set(type, "m_popupID", a_id);
        Scene.Set(type, "m_PopUpGO", popup.gameObject);
        Scene.Get<List<RG.POPUP.PopUpManager.PopUpType>>(Popups, "m_popUpType").Add(type);
    }

    /// <summary>The screen of a menu state.</summary>
    public T Screen<T>() where T : GalneLin.UIControllerBase
    {
        foreach (GalneLin.UIControllerBase screen in Screens.Values)
            if (screen is T)
                return (T)screen;
        return null;
    }

    /// <summary>The menu scene loaded again, as the game loads it (after a fight, say).</summary>
    public MenuScene Reload(GameSession a_session)
    {
        a_session.Game.LoadManager.LoadScene(eScene.MENU_SCENE, eLoadStyle.LOAD_DIRECT);
        a_session.Frames(2);
        MenuScene scene = Build();
        a_session.Frames(2);
        return scene;
    }
}
