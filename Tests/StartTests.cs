using GalneLin;
using UnityEngine;
using Xunit;

/// <summary>The start, from GameManager.Instance as the host does it.</summary>
public class StartTests
{
    [Fact]
    public void FirstLaunchStartsInLeagueZeroAndLoadsTheMenuOnce()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            session.Frames(5);

            Assert.True(session.Game.CurrentGameConfig.IsGameFirstLaunch);
            Assert.Contains("Game Manager : All Initialization Done", session.Log);
            Assert.Contains("firstLaunch", session.Log);
            GameModeManagerBase leagues = session.Game.CurrentGameModeManager;
            Assert.Same(leagues.ModeList[0], session.Game.CurrentGameMode);
            Assert.Same(leagues.ModeList[0].AllFights[1], session.Game.CurrentFightMode);
            Assert.Equal(1, session.Count("level 'MENU_SCENE' loaded"));
            Assert.Equal(0, session.Count("FIGHT_SCENE"));
            Assert.Equal("MENU_SCENE", Application.loadedLevelName);
        }
    }

    [Fact]
    public void ASavedInGameTutorialStageLoadsTheTutorialFightInsteadOfTheMenu()
    {
        string folder = GameSession.NewDataFolder();
        using (GameSession first = new GameSession(folder))
        {
            first.Game.MyFtueManager.CurrentStage = eFtuePhases.FTUE_INGAME;
        }
        using (GameSession second = new GameSession(folder))
        {
            second.Frames(5);

            Assert.False(second.Game.CurrentGameConfig.IsGameFirstLaunch);
            Assert.Equal(1, second.Count("level 'FIGHT_SCENE' loaded"));
            Assert.Equal(0, second.Count("MENU_SCENE"));
            Assert.Same(second.Game.CurrentGameModeManager.ModeList[0].AllFights[0], second.Game.CurrentFightMode);
            Assert.Equal("mauler_2", second.Game.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.Key);
        }
    }

    [Fact]
    public void ASavedStoreTutorialStageOpensTheMenuAtTheLabAndTheSecondMenuRequestIsIgnored()
    {
        string folder = GameSession.NewDataFolder();
        using (GameSession first = new GameSession(folder))
        {
            first.Game.MyFtueManager.CurrentStage = eFtuePhases.FTUE_ZOMBIE_STORE;
        }
        using (GameSession second = new GameSession(folder))
        {
            second.Frames(5);

            Assert.Equal(eMenuStates.LAB, second.Game.MenuConfigObj.StartStateForMenu);
            Assert.Equal(1, second.Count("level 'MENU_SCENE' loaded"));
            Assert.Equal(1, second.Count("level 'MENU_SCENE' loaded additively"));
            Assert.Equal(1, second.Count("a scene load is under way, MENU_SCENE is not loaded"));
        }
    }
}
