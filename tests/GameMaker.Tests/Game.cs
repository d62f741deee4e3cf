using System;
using System.IO;
using System.Linq;
using LicenceStandIn;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the program does: the start's own scene, driven through the console's
/// operations. The engine is one global state, so tests run one at a time.
/// </summary>
public static class Game
{
    public static readonly string DataDir = Path.Combine(Path.GetTempPath(), "GameMakerTests-" + Environment.ProcessId);

    /// <summary>The licence server stand-in that the game's web requests reach through the proxy settings.</summary>
    public static readonly LicenceServer Licence = LicenceServer.Start(0);

    static Game()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        foreach (string name in new[] { "http_proxy", "https_proxy" })
        {
            Environment.SetEnvironmentVariable(name, "http://127.0.0.1:" + Licence.Port);
        }
        foreach (string name in new[] { "no_proxy", "NO_PROXY", "all_proxy", "ALL_PROXY" })
        {
            Environment.SetEnvironmentVariable(name, null);
        }
    }

    /// <summary>A new start with no save (fresh) or with the save that is there; the player
    /// closes the activation-key panel that the launch checks open, unless keepKeyPanel.</summary>
    public static void Start(bool fresh = true, bool keepKeyPanel = false)
    {
        if (fresh && Directory.Exists(DataDir))
        {
            Directory.Delete(DataDir, true);
        }
        GameStart.Build();
        if (!keepKeyPanel && UnityEngine.GameObject.Find("Canvas/Gen/HYKeyPanel") != null)
        {
            Run("click Canvas/Gen/HYKeyPanel/back/CloseButton", "wait 1");
        }
    }

    /// <summary>A new company named through the company-name screen, in its office.</summary>
    public static void Office(string name = "星辰")
    {
        Start();
        Run("click Canvas/Gen/OriginPanel/Gen/NewButton", "click Canvas/Gen/beginUI/back/OKButton",
            "set Canvas/Gen/CompanyNameSettingPanel/back/CompanyName/InputField \"" + name + "\"",
            "click Canvas/Gen/CompanyNameSettingPanel/back/OKButton", "wait 1",
            "click Canvas/Gen/BossRoomHelpPanel/back/CloseButton", "wait 1");
    }

    /// <summary>Runs console commands; returns what they printed.</summary>
    public static string Run(params string[] commands)
    {
        return string.Concat(commands.Select(GameConsole.Execute));
    }

    public static string Show()
    {
        return GameConsole.Execute("show");
    }

    /// <summary>The exceptions the engine caught and logged since the start.</summary>
    public static string[] Errors()
    {
        return Engine.Log.Where(l => l.Contains("Exception")).ToArray();
    }
}
