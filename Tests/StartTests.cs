/*
 * Starts the game through sessions and checks where it lands. A first launch goes straight into
 * the tutorial fight of league 0 without loading the menu. A launch after the tutorial loads the
 * menu once at fight 1. A launch saved at the tutorial's result stage moves on to the store
 * tutorial in the lab, and a second menu request is refused while a load is under way. Later
 * launches reuse a folder from NewDataFolder, so what the first session leaves is what the second
 * reads.
 */
using GalneLin;
using UnityEngine;
using Xunit;

/// <summary>The start, from GameManager.Instance as the host does it.</summary>
public class StartTests
{
    [Fact]
    public void FirstLaunchStartsInLeagueZeroWithTheTutorialFight()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            // Five frames let initialization finish and the first level load before the checks.
            session.Frames(5);

            Assert.True(session.Game.CurrentGameConfig.IsGameFirstLaunch);
            Assert.Contains("Game Manager : All Initialization Done", session.Log);
            Assert.Contains("firstLaunch", session.Log);
            Assert.Equal(eFtuePhases.FTUE_INGAME, session.Game.MyFtueManager.CurrentStage);
            GameModeManagerBase leagues = session.Game.CurrentGameModeManager;
            Assert.Same(leagues.ModeList[0], session.Game.CurrentGameMode);
            Assert.Same(leagues.ModeList[0].AllFights[0], session.Game.CurrentFightMode);
            Assert.Equal("mauler_2", session.Game.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.Key);
            // The fight scene is loaded exactly once, and no log line mentions the menu scene at
            // all.
            Assert.Equal(1, session.Count("level 'FIGHT_SCENE' loaded"));
            Assert.Equal(0, session.Count("MENU_SCENE"));
        }
    }

    [Fact]
    public void ALaterLaunchPastTheTutorialsOpensTheMenuOnceAtTheFightAfterTheTutorial()
    {
        string folder = GameSession.NewDataFolder();
        using (GameSession first = new GameSession(folder))
        {
            first.FinishTutorial();
        }
        using (GameSession second = new GameSession(folder))
        {
            second.Frames(5);

            Assert.False(second.Game.CurrentGameConfig.IsGameFirstLaunch);
            Assert.Equal(1, second.Count("level 'MENU_SCENE' loaded"));
            // Any log line naming FIGHT_SCENE fails this, not only a load message.
            Assert.Equal(0, second.Count("FIGHT_SCENE"));
            Assert.Same(second.Game.CurrentGameModeManager.ModeList[0].AllFights[1], second.Game.CurrentFightMode);
        }
    }

    [Fact]
    public void ARelaunchOnTheTutorialsResultGoesOnToTheStoreTutorialInTheLabAndTheSecondMenuRequestIsIgnored()
    {
        string folder = GameSession.NewDataFolder();
        using (GameSession first = new GameSession(folder))
        {
            // Only the stage is set here. The second session relies on it having been kept when
            // this session ended.
            first.Game.MyFtueManager.CurrentStage = eFtuePhases.FTUE_RESULT;
        }
        using (GameSession second = new GameSession(folder))
        {
            second.Frames(5);

            Assert.Equal(eFtuePhases.FTUE_ZOMBIE_STORE, second.Game.MyFtueManager.CurrentStage);
            Assert.Equal(ZombieStoreFtueState.ZOMBIE_STORE, second.Game.MyFtueManager.FtuePrefData.SetGetZombieStoreFtueState);
            Assert.Equal(eMenuStates.LAB, second.Game.MenuConfigObj.StartStateForMenu);
            Assert.Equal(1, second.Count("level 'MENU_SCENE' loaded"));
            // The first text is a prefix of the second, so a single additive load of the menu can
            // make both counts 1.
            Assert.Equal(1, second.Count("level 'MENU_SCENE' loaded additively"));
            Assert.Equal(1, second.Count("a scene load is under way, MENU_SCENE is not loaded"));
        }
    }
}
