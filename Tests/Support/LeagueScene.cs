using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The league selection screen's map as the menu scene holds it: one handler a league, one fight
/// container a story fight, spawning its icon from a fight icon prefab.
/// </summary>
internal static class LeagueScene
{
    public static LeagueSelectionScreen Build(MenuScene a_menu)
    {
        FightInfo iconPrefab = Scene.Fill(Scene.Add<FightInfo>("FightIcon"));
        Scene.Set(iconPrefab, "m_fightIconType", eIconType.ANYGOES);

        LeagueSelectionScreen screen = Scene.Add<LeagueSelectionScreen>("LeagueScreen");
        List<GalneLin.GameModeBase> leagues = a_menu.Menu.MenuManager.Leagues;
        UILeagueHandler[] handlers = new UILeagueHandler[leagues.Count];
        for (int i = 0; i < leagues.Count; i++)
        {
            GameObject map = new GameObject("League" + i);
            map.transform.parent = screen.transform;
            handlers[i] = new UILeagueHandler();
            handlers[i].m_fightContainers = new List<FightContainer>();
            for (int j = 0; j < leagues[i].AllFights.Count; j++)
            {
                FightContainer container = Scene.Add<FightContainer>("Fight" + j, map);
                container.m_index = j;
                container.m_type = eIconType.ANYGOES;
                container.m_fightButtonPrefabs = new[] { iconPrefab };
                handlers[i].m_fightContainers.Add(container);
            }
        }
        Scene.Set(screen, "m_leagues", handlers);
        Scene.Set(screen, "m_panCamera", new GameObject("MapCamera").transform);
        screen.InitialiseScreen(a_menu.Menu.MenuManager);
        return screen;
    }
}
