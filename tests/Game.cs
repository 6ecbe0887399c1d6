using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game started from the start's own scene, with a fresh PlayerPrefs folder and a seeded Random.
/// Disposing it fails the test if anything logged an error or an exception.
/// </summary>
public sealed class Game : IDisposable
{
    readonly string prefs;
    readonly string sceneName;
    public readonly Scene Scene;

    public Game(string sceneName = "Game", string prefs = null)
    {
        this.sceneName = sceneName;
        this.prefs = prefs ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_PREFS_DIR", this.prefs);
        Debug.echo = false;
        Scene = Scene.Load(sceneName, 7);
    }

    public T Get<T>() where T : Component
    {
        return Scene.Get<T>();
    }

    public void Wait(float seconds)
    {
        Taps.Wait(seconds);
    }

    public string Show(string path)
    {
        return Taps.Show(Taps.Resolve(path));
    }

    /// <summary>Quits (saving the prefs) and starts the same save again.</summary>
    public Game Restart()
    {
        Application.Quit();
        Assert.Empty(Player.errors);
        return new Game(sceneName, prefs);
    }

    /// <summary>A named player with plenty of gold and dia, as most jobs start.</summary>
    public Game Rich()
    {
        Get<SaveLoad>().inputUserName.text = "tester";
        Get<SaveLoad>().SetUserName();
        GameManager.gameManager.GetGold(100000000);
        GameManager.gameManager.GetDia(100000);
        return this;
    }

    public void Dispose()
    {
        Assert.Empty(Player.errors);
        if (Directory.Exists(prefs))
            Directory.Delete(prefs, true);
    }
}
