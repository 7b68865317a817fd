/*
 * Checks, on a fresh first-launch session, that the fight data read at start lands in the model,
 * and that the reward multiplier the game computes depends on the current fight's type and on how
 * often it has been played.
 */
using GalneLin;
using Xunit;

/// <summary>The data model as the first-commit readers fill it and the game's rules use it.</summary>
public class ModelTests
{
    [Fact]
    public void TheFightAndOpponentReadersFillTheTutorialFightFromItsDataFiles()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            // Fight 0 of the first league is the tutorial fight. Its opponent is checked twice:
            // once as the definition read from data and once as the built zombie config.
            FightModeBase fight = session.Game.CurrentGameModeManager.ModeList[0].AllFights[0];
            Assert.Equal("fight_0", fight.Key);
            Assert.Equal(eFightType.TUTORIAL_FIGHT, fight.FightType);
            Assert.Equal(eScene.ARENA_SALVAGE, fight.ArenaID);
            Assert.Equal(90f, fight.TotalTime);
            Assert.Equal("opp_stalker_1", fight.OpponentKey);
            Assert.Equal(100, fight.RewardOnWin.XpReward);
            Assert.Equal(1, fight.RewardOnWin.StarReward);
            Assert.Equal("stalker_1", fight.OppZombieConfigDefinition.ZombieKey);
            Assert.Equal("stalker_1", fight.OppZombieConfig.MyZombie.Key);
        }
    }

    [Fact]
    public void TheRewardMultiplierFallsWithEachPlayByFightType()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            GameManager game = session.Game;
            // Assigning CurrentFight switches the game's current fight mode, which
            // GetRewardMultiplier reads.
            game.CurrentGameMode.CurrentFight = game.CurrentGameModeManager.ModeList[0].AllFights[1];
            Assert.Equal(eFightType.LEAGUE_FIGHT, game.CurrentFightMode.FightType);
            Assert.Equal(1f, game.GetRewardMultiplier(1));
            Assert.Equal(0.6f, game.GetRewardMultiplier(3));
            // The seventh play still yields 0.2, so the multiplier stops falling above zero.
            Assert.Equal(0.2f, game.GetRewardMultiplier(7));
            Assert.Equal(0.8f, game.GetRewardMultiplier(1, false));

            game.CurrentGameMode.CurrentFight = game.CurrentGameModeManager.ModeList[0].AllFights[0];
            Assert.Equal(1f, game.GetRewardMultiplier(1));
            // The tutorial fight pays nothing on its second play.
            Assert.Equal(0f, game.GetRewardMultiplier(2));
        }
    }
}
