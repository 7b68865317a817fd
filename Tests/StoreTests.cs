/*
 * Opens the coins store from the top bar after the tutorial and checks its three tabs: each shows
 * one pack card. With a network, the free video finds no rewarded video to play, and a gold pack
 * goes to billing, where the purchase ends cancelled and no coins change. Without a network,
 * buying a pack shows the internet popup and never reaches billing.
 */
using System.Linq;
using GalneLin;
using UnityEngine;
using Xunit;

/// <summary>The coins store, from the top bar's store button.</summary>
public class StoreTests
{
    /// <summary>
    /// Finds the store screen for a_tab, fails unless it is the one shown, and returns its only
    /// pack card. Single fails a tab with zero or several cards.
    /// </summary>
    private static StoreItem Card(IAPStateController a_store, eIAPTabs a_tab)
    {
        // The screens are read from the controller's m_storeScreen array and matched on their
        // screen type.
        StoreScreen screen = Scene.Get<StoreScreen[]>(a_store, "m_storeScreen").Single(s => s.m_ScreenType == a_tab);
        Assert.True(screen.gameObject.activeInHierarchy);
        return screen.GetComponentsInChildren<StoreItem>().Single();
    }

    private static MenuScene OpenStore(GameSession a_session)
    {
        a_session.FinishTutorial();
        MenuScene menu = MenuScene.Build();
        a_session.Frames(2);
        Assert.Equal(0, a_session.Count("at Store."));
        Scene.Click(menu.TopBar.Button("m_storeBtn"));
        a_session.Frames(2);
        Assert.Equal(eMenuStates.IN_APP_PURCHASE_SERVER, menu.Menu.CurrentMenuState);
        return menu;
    }

    [Fact]
    public void TheStoreListsItsPacksAndAGoldPackGoesToBillingWhichLeavesItUnpaidAndTheFreeVideoGivesNothing()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            // Reachability is set through a static call, so it is reset in finally even when an
            // assertion throws.
            Application.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
            try
            {
                MenuScene menu = OpenStore(session);
                IAPStateController store = menu.Screen<IAPStateController>();
                CurrencyHolder purse = session.Game.PlayerProfile.Currency;
                // Coins are read before any click, so the final checks show that neither the video
                // nor the cancelled purchase changed them.
                int gold = purse.GoldCoins, silver = purse.SilverCoins;

                StoreItem goldPack = Card(store, eIAPTabs.GoldCoins);
                Assert.Equal("Small Gold Pack", goldPack.PackName);
                Assert.Equal(50, goldPack.TotalGoldGiven);
                // After each tab switch, Card confirms that the new tab's screen is the active
                // one.
                Scene.Click(store.Button("m_SilverButton"));
                Assert.Equal(5000, Card(store, eIAPTabs.SilverCoins).TotalCoinsGiven);
                Scene.Click(store.Button("m_FreeButton"));
                StoreItem video = Card(store, eIAPTabs.FreeCoins);
                Assert.Equal(FreeIAPType.WATCHVIDEO, video.FreeIAPType);
                Assert.Equal(5, video.TotalGoldGiven);

                Scene.Click(video);
                session.Frames(2);
                // Clicking the video card only logs that no rewarded video exists for WATCHVIDEO;
                // its 5 gold are never granted, as the end checks confirm.
                Assert.Equal(1, session.Count("no rewarded video for 'WATCHVIDEO'"));

                Scene.Click(store.Button("m_GoldButton"));
                Scene.Click(Card(store, eIAPTabs.GoldCoins));
                // Sixty frames give billing time to answer before its cancellation is counted.
                session.Frames(60);
                Assert.Equal(1, session.Count("Unibiller: purchase of gold_pack_small cancelled"));
                Assert.Equal(gold, (int)purse.GoldCoins);
                Assert.Equal(silver, (int)purse.SilverCoins);
            }
            finally
            {
                Application.SetInternetReachability(NetworkReachability.NotReachable);
            }
        }
    }

    [Fact]
    public void WithoutANetworkBuyingAPackShowsTheInternetMessageAndGrantsNothing()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            MenuScene menu = OpenStore(session);
            IAPStateController store = menu.Screen<IAPStateController>();
            int gold = session.Game.PlayerProfile.Currency.GoldCoins;

            // No tab is clicked first, so the gold tab must be the one shown when the store opens;
            // Card asserts that.
            Scene.Click(Card(store, eIAPTabs.GoldCoins));
            session.Frames(5);

            PopUpMessageOneBtn message = Assert.IsType<PopUpMessageOneBtn>(menu.Popups.CurrentPopup);
            // The title is compared with the text localized from KEY_INTERNET rather than a
            // literal, so the check holds in any language.
            Assert.Equal(I2.Loc.ScriptLocalization.Get("KEY_INTERNET"), Scene.Get<UILabel>(message, "m_Titlelabel").text);
            Assert.Equal(0, session.Count("Unibiller: purchase"));
            Assert.Equal(gold, (int)session.Game.PlayerProfile.Currency.GoldCoins);
        }
    }
}
