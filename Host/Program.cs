using System.Globalization;
using UnityEngine;

/// <summary>
/// The start. The engine would open the first scene, whose loader reads GameManager.Instance;
/// there are no scene files, so this does that part, then runs frames of 1/30 s until the game
/// quits or the given number of frames (default 300) has run, and exits as the engine does.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        int frames = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 300;

        GalneLin.GameManager manager = GalneLin.GameManager.Instance;
        for (int frame = 0; frame < frames && !EngineLoop.QuitRequested; frame++)
            EngineLoop.Frame(1f / 30f);

        EngineLoop.Shutdown();
        return 0;
    }
}
