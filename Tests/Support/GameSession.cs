using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using GalneLin;
using UnityEngine;

/// <summary>
/// One launch of the game, as the host does it: a persistent data folder of its own,
/// GameManager.Instance, then frames. The game's log is captured. Quit is the engine's exit; a
/// launch after it on the same folder is a new process's: the game's singletons are cleared.
/// </summary>
internal sealed class GameSession : IDisposable
{
    private readonly StringWriter m_log = new StringWriter();
    private readonly TextWriter m_console;
    private bool m_quit;

    public GameSession(string a_dataFolder)
    {
        DataFolder = a_dataFolder;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA", a_dataFolder);
        m_console = Console.Out;
        Console.SetOut(m_log);
        GameManager manager = GameManager.Instance;
        Frames(2);
    }

    public string DataFolder { get; private set; }
    public GameManager Game { get { return GameManager.Instance; } }
    public string Log { get { return m_log.ToString(); } }

    public static GameSession FirstLaunch()
    {
        return new GameSession(NewDataFolder());
    }

    public static string NewDataFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    public void Frames(int a_count, float a_seconds = 1f / 30f)
    {
        for (int i = 0; i < a_count; i++)
            EngineLoop.Frame(a_seconds);
    }

    public int Count(string a_text)
    {
        string log = Log;
        int count = 0;
        for (int at = log.IndexOf(a_text, StringComparison.Ordinal); at >= 0; at = log.IndexOf(a_text, at + 1, StringComparison.Ordinal))
            count++;
        return count;
    }

    /// <summary>
    /// The first league's first a_count fights won, recorded as a fight's end records a win (the
    /// next fight made unlockable).
    /// </summary>
    public void WinFirstFights(int a_count)
    {
        System.Collections.Generic.List<FightModeBase> fights = Game.CurrentGameModeManager.ModeList[0].AllFights;
        for (int i = 0; i < a_count; i++)
        {
            fights[i].MamageFightEndStats();
            fights[i].ManageFightWinStats();
            fights[i + 1].CanBeUnLocked = true;
            fights[i].SaveFightStats();
        }
    }

    /// <summary>
    /// Where a player stands once the tutorial is over: its two fights won, and the tutorial's
    /// phases ended as each phase ends itself.
    /// </summary>
    public void FinishTutorial()
    {
        WinFirstFights(2);
        FtueDataHandler tutorial = Game.MyFtueManager.FtuePrefData;
        tutorial.SetGetZombieUpGradeState = tutorial.SetGetZombieWeaponState = tutorial.SetGetZombieArmorState = false;
        // The pre-fight tutorial's unlock of the weapons and armours, and its last phase, past the
        // boosts' unlock, as its phases save them.
        tutorial.SetGetArmorWeaponPre = true;
        DataSaveUtility.Instance.SetBool("FTUE_BOOST_UNLOCKED", true);
        DataSaveUtility.Instance.SetInt("FTUE_PREFIGHT_PHASE_OVER", 3);
        Game.MyFtueManager.CurrentStage = eFtuePhases.FTUE_COMPLET;
    }

    public void Quit()
    {
        if (m_quit)
            return;
        m_quit = true;
        try
        {
            EngineLoop.Shutdown();
        }
        finally
        {
            ClearSingletons();
            Console.SetOut(m_console);
        }
    }

    public void Dispose()
    {
        Quit();
    }

    /// <summary>What a new process starts without.</summary>
    private static void ClearSingletons()
    {
        SetStatic(typeof(GameManager), "m_instance", null);
        SetStatic(typeof(DataSaveUtility), "m_instance", null);
        SetStatic(typeof(ZalreLia.PluginsManager), "m_instance", null);
        ZalreLia.PushNotification.RGPushNotification.onRewardNotificationOpened = null;
        foreach (FieldInfo field in typeof(Unibiller).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                field.SetValue(null, null);
        typeof(Unibiller).GetProperty("Initialised").SetValue(null, false);
    }

    private static void SetStatic(Type a_type, string a_field, object a_value)
    {
        a_type.GetField(a_field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, a_value);
    }
}
