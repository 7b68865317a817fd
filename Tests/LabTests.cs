using GalneLin;
using Xunit;

/// <summary>The lab (store) jobs, through LabManager as its screen calls it.</summary>
public class LabTests
{
    private static int Coins(CurrencyHolder a_purse, eCurrencyType a_type)
    {
        return a_type == eCurrencyType.CURRENCY_GOLD_COINS ? (int)a_purse.GoldCoins : (int)a_purse.SilverCoins;
    }

    private static CurrencyHolder PriceOf(Zombie a_zombie)
    {
        return a_zombie.IsLocked ? a_zombie.DirectCost : a_zombie.Cost;
    }

    [Fact]
    public void AZombieAndAWeaponAreBoughtAndEquippedWithCoinsAndAnUnaffordableZombieIsRefused()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            LabScene lab = LabScene.Build();
            session.Frames(2);
            PlayerProfile profile = session.Game.PlayerProfile;
            CurrencyHolder purse = profile.Currency;

            PlayerZombieConfig stalker = profile.ZombieConfigMgr.GetZombieConfigByKey("stalker_1");
            CurrencyHolder zombiePrice = PriceOf(stalker.MyZombie);
            eCurrencyType zombieCoin = lab.CurrencyOf(zombiePrice);
            int before = Coins(purse, zombieCoin);
            lab.Lab.SelectedZombieConfigOnScreen = stalker;
            Assert.True(lab.Lab.BuyZombie(zombieCoin));
            Assert.True(stalker.MyZombie.IsPurchased);
            Assert.Same(stalker, profile.ZombieConfigMgr.SelectedZombieConfig);
            Assert.Equal(before - Coins(zombiePrice, zombieCoin), Coins(purse, zombieCoin));

            Equipment weapon = profile.Inventory.WeaponMgr.GetWeaponFromKey("stalker_1_weapon_1");
            CurrencyHolder weaponPrice = weapon.IsLocked ? weapon.DirectCost : weapon.Cost;
            eCurrencyType weaponCoin = eCurrencyType.CURRENCY_SILVER_COINS;
            before = Coins(purse, weaponCoin);
            lab.Lab.SelectedTab = eStoreTab.Weapons;
            lab.Lab.SelectedEquipment = weapon;
            Assert.True(lab.Lab.BuyEquipment(weaponCoin));
            lab.Lab.EquipEquipment(eStoreTab.Weapons);
            Assert.True(weapon.IsPurchased);
            Assert.Same(weapon, profile.ZombieConfigMgr.SelectedZombieConfig.MyWeapon);
            Assert.Equal(before - Coins(weaponPrice, weaponCoin), Coins(purse, weaponCoin));

            PlayerZombieConfig brute = profile.ZombieConfigMgr.GetZombieConfigByKey("brute_1");
            eCurrencyType bruteCoin = lab.CurrencyOf(PriceOf(brute.MyZombie));
            int silver = purse.SilverCoins, gold = purse.GoldCoins;
            Assert.True(Coins(PriceOf(brute.MyZombie), bruteCoin) > Coins(purse, bruteCoin));
            lab.Lab.SelectedZombieConfigOnScreen = brute;
            Assert.False(lab.Lab.BuyZombie(bruteCoin));
            Assert.False(brute.MyZombie.IsPurchased);
            Assert.Equal(silver, (int)purse.SilverCoins);
            Assert.Equal(gold, (int)purse.GoldCoins);
            Assert.Same(stalker, profile.ZombieConfigMgr.SelectedZombieConfig);
        }
    }

    [Fact]
    public void ABoughtHealthUpgradeIsDeliveredWhenItsTimerEndsAndRaisesTheHealth()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            LabScene lab = LabScene.Build();
            session.Frames(2);
            PlayerZombieConfig stalker = session.Game.PlayerProfile.ZombieConfigMgr.GetZombieConfigByKey("stalker_1");
            lab.Lab.SelectedZombieConfigOnScreen = stalker;
            Assert.True(lab.Lab.BuyZombie(lab.CurrencyOf(PriceOf(stalker.MyZombie))));

            Zombie zombie = stalker.MyZombie;
            UpgradeBase upgrade = zombie.NextHealthUpgrade;
            float health = zombie.Health;
            Assert.True(lab.Lab.UpdateZombieHealth(eCurrencyType.CURRENCY_SILVER_COINS));
            Assert.True(upgrade.IsPurchased);
            Assert.False(upgrade.IsDelivered);

            session.Frames((int)upgrade.DeliveryTimer - 1, 1f);
            Assert.False(upgrade.IsDelivered);
            Assert.Equal(health, zombie.Health);

            session.Frames(2, 1f);
            Assert.True(upgrade.IsDelivered);
            Assert.True(zombie.Health > health);
        }
    }

    [Fact]
    public void AGoldUpgradeIsDeliveredAtOnceAndAPendingDeliveryGoesOnAfterARelaunch()
    {
        string folder = GameSession.NewDataFolder();
        float deliveryTimer;
        using (GameSession first = new GameSession(folder))
        {
            LabScene lab = LabScene.Build();
            first.Frames(2);
            PlayerZombieConfig stalker = first.Game.PlayerProfile.ZombieConfigMgr.GetZombieConfigByKey("stalker_1");
            lab.Lab.SelectedZombieConfigOnScreen = stalker;
            Assert.True(lab.Lab.BuyZombie(eCurrencyType.CURRENCY_SILVER_COINS));

            UpgradeBase damage = stalker.MyZombie.NextDamageUpgrade;
            int gold = first.Game.PlayerProfile.Currency.GoldCoins;
            Assert.True(lab.Lab.UpdateZombieDamage(eCurrencyType.CURRENCY_GOLD_COINS));
            Assert.True(damage.IsDelivered);
            Assert.Equal(gold - damage.Cost.GoldCoins, (int)first.Game.PlayerProfile.Currency.GoldCoins);

            UpgradeBase health = stalker.MyZombie.NextHealthUpgrade;
            deliveryTimer = health.DeliveryTimer;
            Assert.True(lab.Lab.UpdateZombieHealth(eCurrencyType.CURRENCY_SILVER_COINS));
            first.Frames(5, 1f);
        }
        using (GameSession second = new GameSession(folder))
        {
            Zombie zombie = second.Game.PlayerProfile.ZombieConfigMgr.GetZombieConfigByKey("stalker_1").MyZombie;
            UpgradeBase health = zombie.NextHealthUpgrade;
            Assert.True(health.IsPurchased);
            Assert.False(health.IsDelivered);
            float before = zombie.Health;

            second.Frames((int)deliveryTimer, 1f);
            Assert.True(health.IsDelivered);
            Assert.True(zombie.Health > before);
        }
    }
}
