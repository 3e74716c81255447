using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static player loop, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, with PlayerPrefs in a file of the test's own.
/// </summary>
public abstract class HostTestBase : IDisposable
{
    readonly string strPrefsPath = Path.Combine(Path.GetTempPath(), "playerprefs-" + Guid.NewGuid().ToString("N") + ".txt");

    protected HostTestBase()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", strPrefsPath);
    }

    public void Dispose()
    {
        File.Delete(strPrefsPath);
    }

    /// <summary>
    /// The home screen with three players, reached as a player does: wait for the start text, touch.
    /// </summary>
    protected static GameHost StartAtHome(int nPlayerNum = 3)
    {
        GameHost Host = new GameHost();
        Host.Run("wait 2");
        Host.Run("touch");
        for (int nIdx = 3; nIdx < nPlayerNum; nIdx++)
            Host.Run("plus");
        return Host;
    }

    protected static string[] PlayerLines(string strScreen)
    {
        return strScreen.Split('\n').Where(strLine => strLine.StartsWith("player ")).ToArray();
    }

    // Runs frames until the condition holds, at most the given game time.
    protected static void AdvanceUntil(Func<bool> IsDone, float fMaxSeconds = 10.0f)
    {
        for (int nFrame = 0; nFrame < fMaxSeconds * Engine.nFramesPerSecond && !IsDone(); nFrame++)
            Engine.RunFrame();
        Assert.True(IsDone());
    }
}
