using System.Collections.Generic;
using GalneLin;
using Xunit;

/// <summary>League and fight locks.</summary>
public class LeagueTests
{
    [Fact]
    public void OnAFreshProfileOnlyTheFirstFightIsOpenAndWinningItOpensTheNextOnTheLeagueScreen()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            List<GameModeBase> leagues = session.Game.CurrentGameModeManager.ModeList;
            List<FightModeBase> fights = leagues[0].AllFights;
            Assert.False(leagues[0].IsLocked);
            Assert.True(leagues[1].IsLocked);
            Assert.False(fights[0].IsLocked);
            Assert.True(fights[1].IsLocked);
            Assert.True(fights[2].IsLocked);

            // The tutorial fight won, recorded as the tutorial mode records it at its end.
            session.Game.CurrentGameMode.CurrentFight = fights[0];
            fights[0].MamageFightEndStats();
            fights[0].ManageFightWinStats();
            session.Game.CurrentGameMode.GetNextFight().CanBeUnLocked = true;
            fights[0].SaveFightStats();
            Assert.True(fights[1].IsLocked);

            // The menu opening on the league screen opens what the win made unlockable, and only that.
            MenuScene.Build();
            session.Frames(30);
            Assert.False(fights[1].IsLocked);
            Assert.True(fights[2].IsLocked);
            Assert.True(leagues[1].IsLocked);
        }
    }
}
