using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The league selection screen's map as the menu scene holds it: one handler a league, one fight
/// container a story, grind or wrangler fight, spawning its icon from the fight icon prefab of its
/// type. The screen's state builds the map (LeagueSelectionHandler.InitialiseScreen).
/// </summary>
internal static class LeagueScene
{
    public static void Build(LeagueSelectionHandler a_handler)
    {
        FightInfo[] iconPrefabs = { Icon(eIconType.ANYGOES), Icon(eIconType.GRINDF), Icon(eIconType.WRANGLERF) };

        LeagueSelectionScreen screen = a_handler.gameObject.AddComponent<LeagueSelectionScreen>();
        Scene.Set(a_handler, "m_leagueScreen", screen);
        List<GalneLin.GameModeBase> leagues = GalneLin.GameManager.Instance.CurrentGameModeManager.ModeList;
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
        Scene.Fill(screen);
        // The crown icon's button points at the map's handler.
        Scene.OnClick(Scene.Get<LeagueUnlockAnimController>(screen, "m_leagueUnlockAnimController").Button("m_corwnIconBtnGo").transform, screen, nameof(screen.OnCrownIconClicked));
    }

    private static FightInfo Icon(eIconType a_type)
    {
        FightInfo prefab = Scene.Prefab<FightInfo>("FightIcon" + a_type);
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
}
