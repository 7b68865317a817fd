using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The league selection screen's map as the menu scene holds it: one handler a league, one fight
/// container a story fight, spawning its icon from a fight icon prefab. The screen's state builds
/// the map (LeagueSelectionHandler.InitialiseScreen).
/// </summary>
internal static class LeagueScene
{
    public static void Build(LeagueSelectionHandler a_handler)
    {
        FightInfo iconPrefab = Scene.Prefab<FightInfo>("FightIcon");
        Scene.Set(iconPrefab, "m_fightIconType", eIconType.ANYGOES);
        iconPrefab.gameObject.AddComponent<BoxCollider>();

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
        Scene.Fill(screen);
    }
}
