using System.Linq;
using GalneLin;
using Xunit;

/// <summary>Boosts, through the pre-fight screen's boost popup.</summary>
public class BoostTests
{
    [Fact]
    public void ABoostBoughtWithCoinsRaisesItsCountAndTheCoinsDropByItsPrice()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            MenuScene menu = MenuScene.Build();
            session.Frames(2);
            BoostManager boosts = session.Game.PlayerProfile.Inventory.BoostMgr;
            BoostTabController popup = menu.OpenBoostPopup(boosts.BoostCollection.Count);
            BoostTabbutton tab = popup.GetComponentsInChildren<BoostTabbutton>().First(t => t.Boost.BoostStringID == "HEALTH_REFILL");
            BoostBase boost = tab.Boost;
            CurrencyHolder purse = session.Game.PlayerProfile.Currency;
            int silver = purse.SilverCoins, count = boost.BoostCount;

            tab.gameObject.SendMessage("OnClick", UnityEngine.SendMessageOptions.DontRequireReceiver);
            popup.OnPurchaseNormalClicked();

            Assert.Equal(count + 1, boost.BoostCount);
            Assert.Equal(silver - boost.Cost.SilverCoins, (int)purse.SilverCoins);
            Assert.Equal("HEALTH_REFILL", boosts.CurrentNormalBoost.BoostStringID);
        }
    }
}
