namespace obvivio
{
    /// <summary>
    /// The publisher's games that ProjectManager.InitilizePlugins knows; each entry selects which
    /// plug-ins run for that game. This game is UZF.
    /// </summary>
    public enum ProjectNames
    {
        KKSoccer_Testing,
        RealSteel,
        HitTheMarble,
        TagTeam3_URF,
        PuzzleHench_MiniMonsterMania,
        DiscoPanda,
        UZF,
        WRB,
        RealSteelChampions,
        DungeonAndDash,
        JellyRush,
        MonsterTrucks,
        DuckDynasty,
        Drones,
        RealSteelFriends
    }
}
