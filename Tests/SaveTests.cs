/*
 * Runs two sessions over one data folder. The first finishes the tutorial, buys the Stalker and
 * its next health upgrade, records the coins and the upgrade's delivery timer, then pauses and
 * quits. The second reads that state back. It checks coins, ownership, selection and fight
 * progress, and checks that the upgrade, bought but not yet delivered, is delivered once the
 * recorded timer has run in the new session.
 */
using GalneLin;
using Xunit;

/// <summary>Saving on pause and quit, and reading back at the next launch.</summary>
public class SaveTests
{
    [Fact]
    public void CoinsAnOwnedZombieAPendingUpgradeAndAFinishedFightComeBackOnTheNextLaunch()
    {
        string folder = GameSession.NewDataFolder();
        int silver, gold;
        float deliveryTimer;
        using (GameSession first = new GameSession(folder))
        {
            first.FinishTutorial();
            MenuScene menu = MenuScene.Build();
            first.Frames(2);
            LabScene.BuyZombie(first, menu, eZombieType.STALKER, "stalker_1");
            // The timer is read from the upgrade before it is bought. The second session later
            // runs that many one-second frames.
            deliveryTimer = first.Game.PlayerProfile.ZombieConfigMgr.GetZombieConfigByKey("stalker_1").MyZombie.NextHealthUpgrade.DeliveryTimer;
            Scene.Click(Scene.Get<UIBuyBtnHandler>(Scene.Get<LabZombieHealthUpgradeController>(menu.Menu.LabManagerController.ZombiePage(), "m_healthController"), "m_buyBtnSoftHealthPowerUpgrade"));
            // Five one-second frames let the purchase settle, so the coins read next already
            // include its cost.
            first.Frames(5, 1f);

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
            Zombie stalker = profile.ZombieConfigMgr.GetZombieConfigByKey("stalker_1").MyZombie;
            Assert.True(stalker.IsPurchased);
            Assert.Equal("stalker_1", profile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.Key);
            // Only fight 1 is finished; fight 2 was never played and must come back unfinished.
            Assert.True(second.Game.CurrentGameModeManager.ModeList[0].AllFights[1].IsFinished);
            Assert.False(second.Game.CurrentGameModeManager.ModeList[0].AllFights[2].IsFinished);

            UpgradeBase health = stalker.NextHealthUpgrade;
            Assert.True(health.IsPurchased);
            Assert.False(health.IsDelivered);
            float before = stalker.Health;
            // Each frame advances one second, so this runs the recorded timer's whole seconds,
            // truncated by the int cast, entirely after the restart.
            second.Frames((int)deliveryTimer, 1f);
            Assert.True(health.IsDelivered);
            Assert.True(stalker.Health > before);
        }
    }
}
