// Stand-in for the sign-in and achievements services (Google Play Game Services' PlayGameServices
// and the cross-platform GameServices wrapper): the user is never signed in, so progress is only
// logged.
using UnityEngine;

public static class PlayGameServices
{
    public static void authenticate() { Debug.Log("PlayGameServices: sign-in is not available"); }
    public static void signOut() { }
}

public class GameServices
{
    private static readonly GameServices s_instance = new GameServices();

    public static GameServices Instance { get { return s_instance; } }

    public bool IsUserAuthenticated { get { return false; } }

    public void Initialised() { Debug.Log("GameServices: initialised, not signed in"); }
    public void ReportProgress(string achievementKey, int progress) { Debug.Log("GameServices: progress " + achievementKey + " = " + progress + " (not signed in)"); }
    public void ShowAchievement() { }
}
