/*
 * Checks a boost bought with silver coins through the real pre-fight flow. A fresh session skips
 * the tutorial and opens fight_2's pre-fight screen through PrefightTests.PlayFight. The test then
 * opens the boost popup from the normal-boost button, selects the HEALTH_REFILL tab and presses
 * buy. It compares the boost count, the silver balance and the equipped normal boost against
 * values read before the purchase.
 */
using System.Linq;
using GalneLin;
using UnityEngine;
using Xunit;

/// <summary>Boosts, through the pre-fight screen's boost popup.</summary>
public class BoostTests
{
    [Fact]
    public void ABoostBoughtWithCoinsRaisesItsCountAndTheCoinsDropByItsPrice()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            session.FinishTutorial();
            MenuScene menu = MenuScene.Build();
            session.Frames(2);
            PrefightScreenController screen = PrefightTests.PlayFight(session, menu, "fight_2");
            Scene.Click(Scene.Get<UIButton>(screen.PrefightBoostHandler, "m_normalBoostPl"));
            session.Frames(1);
            BoostTabController popup = Assert.IsType<BoostIAPPopup>(menu.Popups.CurrentPopup).GetComponent<BoostTabController>();
            BoostTabbutton tab = popup.GetComponentsInChildren<BoostTabbutton>().First(t => t.Boost.BoostStringID == "HEALTH_REFILL");
            BoostBase boost = tab.Boost;
            CurrencyHolder purse = session.Game.PlayerProfile.Currency;
            // The count and balance are read before the click, so the asserts check changes. For
            // example, 500 silver and a price of 100 must leave 400, and the count must rise by
            // one.
            int silver = purse.SilverCoins, count = boost.BoostCount;

            Scene.Click(tab);
            session.Frames(60);
            Scene.Click(Scene.Get<UIBuyBtnHandler>(popup, "m_normalBuyBtn"));

            Assert.Equal(count + 1, boost.BoostCount);
            Assert.Equal(silver - boost.Cost.SilverCoins, (int)purse.SilverCoins);
            // Buying also makes HEALTH_REFILL the current normal boost in the player's
            // BoostManager.
            Assert.Equal("HEALTH_REFILL", session.Game.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost.BoostStringID);
        }
    }
}
