using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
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
        Screen.SetResolution(1920, 1080, true);
        QualitySettings.SetQualityLevel(2);
        UnityEngine.Random.InitState(1);
        foreach (KeyCode key in Enum.GetValues(typeof(KeyCode))) Input.SetKey(key, false);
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

    protected static int Count(string objectName) =>
        System.Array.FindAll(SceneManager.GetActiveScene().GetRootGameObjects(), o => o.name == objectName).Length;

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected bool Saved(string identifier) => File.Exists(Path.Combine(saves, identifier));
}
