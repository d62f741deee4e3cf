using System;
using System.IO;
using System.Linq;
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

    static Game()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
    }

    /// <summary>A new start with no save (fresh) or with the save that is there.</summary>
    public static void Start(bool fresh = true)
    {
        if (fresh && Directory.Exists(DataDir))
        {
            Directory.Delete(DataDir, true);
        }
        GameStart.Build();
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
