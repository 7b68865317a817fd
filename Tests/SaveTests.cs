using GalneLin;
using Xunit;

/// <summary>Saving on pause and quit, and reading back at the next launch.</summary>
public class SaveTests
{
    [Fact]
    public void CoinsAnOwnedZombieAndAFinishedFightComeBackOnTheNextLaunch()
    {
        string folder = GameSession.NewDataFolder();
        int silver, gold;
        using (GameSession first = new GameSession(folder))
        {
            LabScene lab = LabScene.Build();
            first.Frames(2);
            lab.Lab.SelectedZombieConfigOnScreen = first.Game.PlayerProfile.ZombieConfigMgr.GetZombieConfigByKey("stalker_1");
            Assert.True(lab.Lab.BuyZombie(eCurrencyType.CURRENCY_SILVER_COINS));

            // A won fight, recorded as the in-game mode records it at the end of the fight.
            FightModeBase fight = first.Game.CurrentGameModeManager.ModeList[0].AllFights[0];
            fight.MamageFightEndStats();
            fight.ManageFightWinStats();
            fight.SaveFightStats();

            silver = first.Game.PlayerProfile.Currency.SilverCoins;
            gold = first.Game.PlayerProfile.Currency.GoldCoins;
            UnityEngine.EngineLoop.ApplicationPause(true);
            first.Quit();
        }
        using (GameSession second = new GameSession(folder))
        {
            PlayerProfile profile = second.Game.PlayerProfile;
            Assert.False(second.Game.CurrentGameConfig.IsGameFirstLaunch);
            Assert.Equal(silver, (int)profile.Currency.SilverCoins);
            Assert.Equal(gold, (int)profile.Currency.GoldCoins);
            Assert.True(profile.ZombieConfigMgr.GetZombieConfigByKey("stalker_1").MyZombie.IsPurchased);
            Assert.Equal("stalker_1", profile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.Key);
            Assert.True(second.Game.CurrentGameModeManager.ModeList[0].AllFights[0].IsFinished);
            Assert.False(second.Game.CurrentGameModeManager.ModeList[0].AllFights[1].IsFinished);
        }
    }
}
