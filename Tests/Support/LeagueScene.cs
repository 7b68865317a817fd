using System.Collections.Generic;
using RG.POPUP;
using UnityEngine;

/// <summary>
/// The league selection screen's map as the menu scene holds it: one handler a league, one fight
/// container a story, grind or wrangler fight, spawning its icon from the fight icon prefab of its
/// type; and the menu's popup manager with the wrangler invitation's prefab, its Fight button
/// wired to the popup as the prefab wires it.
/// </summary>
internal static class LeagueScene
{
    public static LeagueSelectionScreen Build(MenuScene a_menu)
    {
        FightInfo[] iconPrefabs = { Icon(eIconType.ANYGOES), Icon(eIconType.GRINDF), Icon(eIconType.WRANGLERF) };

        LeagueSelectionScreen screen = Scene.Add<LeagueSelectionScreen>("LeagueScreen");
        List<GalneLin.GameModeBase> leagues = a_menu.Menu.MenuManager.Leagues;
        UILeagueHandler[] handlers = new UILeagueHandler[leagues.Count];
        for (int i = 0; i < leagues.Count; i++)
        {
            GameObject map = new GameObject("League" + i);
            map.transform.parent = screen.transform;
            handlers[i] = new UILeagueHandler();
            handlers[i].m_fightContainers = new List<FightContainer>();
            AddContainers(handlers[i], map, leagues[i].AllFights.Count, eIconType.ANYGOES, iconPrefabs);
            AddContainers(handlers[i], map, leagues[i].GrindFights.Count, eIconType.GRINDF, iconPrefabs);
            AddContainers(handlers[i], map, leagues[i].WranglerFights.Count, eIconType.WRANGLERF, iconPrefabs);
        }
        Scene.Set(screen, "m_leagues", handlers);
        Scene.Set(screen, "m_panCamera", new GameObject("MapCamera").transform);
        AddInvitePopup(a_menu);
        screen.InitialiseScreen(a_menu.Menu.MenuManager);
        return screen;
    }

    private static FightInfo Icon(eIconType a_type)
    {
        FightInfo prefab = Scene.Fill(Scene.Add<FightInfo>("FightIcon" + a_type));
        Scene.Set(prefab, "m_fightIconType", a_type);
        prefab.gameObject.AddComponent<BoxCollider>();
        return prefab;
    }

    private static void AddContainers(UILeagueHandler a_handler, GameObject a_map, int a_count, eIconType a_type, FightInfo[] a_prefabs)
    {
        for (int j = 0; j < a_count; j++)
        {
            FightContainer container = Scene.Add<FightContainer>(a_type + "Fight" + j, a_map);
            container.m_index = j;
            container.m_type = a_type;
            container.m_fightButtonPrefabs = a_prefabs;
            a_handler.m_fightContainers.Add(container);
        }
    }

    private static void AddInvitePopup(MenuScene a_menu)
    {
        PopUpManager popups = a_menu.Menu.PopupManager;
        if (popups == null)
        {
            popups = Scene.Add<PopUpManager>("PopUps");
            Scene.Set(popups, "m_MyUIMgr", a_menu.Menu);
            Scene.Fill(popups, 1);
            Scene.Set(a_menu.Menu, "m_popupManager", popups);
        }
        GameObject prefab = new GameObject("WranglerInvitePopup");
        prefab.SetActive(false);
        WranglerInvitePopupController invite = Scene.Fill(prefab.AddComponent<WranglerInvitePopupController>(), 2);
        UIButton play = Scene.Get<UIButton>(invite, "m_btnPlay");
        play.gameObject.AddComponent<BoxCollider>();
        play.onClick.Add(new EventDelegate(invite, "OnPlayCLicked"));
        PopUpManager.PopUpType type = new PopUpManager.PopUpType();
        Scene.Set(type, "m_PopUpGO", prefab);
        Scene.Set(type, "m_popupID", typeof(WranglerInvitePopupController).Name);
        Scene.Get<List<PopUpManager.PopUpType>>(popups, "m_popUpType").Add(type);
    }
}
