// Stand-in for the Kamcord gameplay recorder: recording is not available, so nothing is ever
// recorded or shown.
public static class Kamcord
{
    public static bool IsEnabled() { return false; }
    public static bool IsViewShowing() { return false; }
    public static void Pause() { }
    public static void Resume() { }
    public static void StopRecording() { }
    public static void ShowView() { }
}
