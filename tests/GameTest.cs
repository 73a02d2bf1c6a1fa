using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the host's own code, with saves in a temporary folder; the engine's state
/// is static, so tests run one at a time.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string saves = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Application.persistentDataPath = saves;
        Application.quitRequested = false;
        Time.timeScale = 1f;
        Host.Start();
    }

    public void Dispose()
    {
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
    }

    /// <summary>Choose save slot N in the main menu and wait for roadSide to start.</summary>
    protected void EnterRoadSide(int slot = 1)
    {
        Host.Execute("call essential onSave1Clicked save" + slot);
        Host.Frames(2);
    }

    protected static T Get<T>(string objectName) => Host.FindAny(objectName).GetComponent<T>();
}
