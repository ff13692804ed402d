using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scene on a clean stand-in world, with a fixed seed and its own save
/// folder, through the example host's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string SaveFolder = Directory.CreateTempSubdirectory("game-tests").FullName;

    protected static GameManager Game { get { return Managers.gameManager; } }

    protected static Transform Planet { get { return Managers.planetManager.TPlanet; } }

    /// <summary>A fresh start; unless told otherwise, waits until the logo and the lock are gone.</summary>
    protected void Start(int seed = 1, bool waitForMenu = true)
    {
        Engine.Clear();
        UnityEngine.Random.InitState(seed);
        Application.persistentDataPath = SaveFolder;
        Advertisement.NextResult = ShowResult.Finished;
        Scene.Build();
        Engine.Frame();
        if (waitForMenu)
        {
            Do("wait 4");
        }
    }

    protected static void Do(params string[] commands)
    {
        foreach (string Command in commands)
        {
            Host.Do(Command);
        }
    }

    /// <summary>One of UIManager's screens or buttons, by name.</summary>
    protected static GameObject Screen(string name)
    {
        return Scene.Screens.First(s => s.name == name);
    }

    protected static bool Up(string name)
    {
        return Screen(name).activeInHierarchy;
    }

    protected static string TextOf(string screen, string name)
    {
        return Screen(screen).transform.Find(name).GetComponent<Text>().text;
    }

    protected static bool Logged(string start)
    {
        return Engine.Log.Any(l => l.StartsWith(start));
    }

    protected static double Reported(string id)
    {
        double Value;
        return PlayGamesPlatform.Instance.Reported.TryGetValue(id, out Value) ? Value : 0;
    }

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    protected static void Until(Func<bool> condition, float seconds = 60)
    {
        for (int Frame = 0; !condition(); Frame++)
        {
            Assert.True(Frame < seconds * 60, "timed out");
            Engine.Frame();
        }
    }

    /// <summary>A run that ends at its first planet; the tutorial is closed if it shows.</summary>
    protected static void Lose()
    {
        Do("play", "wait 1", "tutorial");
        Until(() => Up("GameOverScreen"));
        Do("menu");
    }

    /// <summary>Waits for the next planet to come in, then drops on it.</summary>
    protected static void Deliver(params string[] taps)
    {
        Until(() => Planet.gameObject.activeInHierarchy && Planet.position.x > 0);
        DropOn(Planet, taps);
    }

    /// <summary>Taps when the target will be under the package after its 0.35 s fall, then lets it fall.</summary>
    protected static void DropOn(Transform target, params string[] taps)
    {
        float X = target.position.x;
        Engine.Frame();
        float Speed = (X - target.position.x) * 60;
        Until(() => target.position.x <= Speed * 0.35f);
        Do(taps.Length == 0 ? new[] { "tap" } : taps);
        Do("wait 0.4");
    }

    /// <summary>Delivers on every real planet until a sun or black hole comes in, and gives it.</summary>
    protected static Transform DeliverUntilFake()
    {
        Func<GameObject> Fake = () => new[] { "Sun", "BlackHole" }.SelectMany(GameObject.FindGameObjectsWithTag).FirstOrDefault();
        while (true)
        {
            Until(() => (Planet.gameObject.activeInHierarchy && Planet.position.x > 0) || Fake() != null);
            if (Fake() != null)
            {
                return Fake().transform;
            }
            DropOn(Planet);
        }
    }

    public void Dispose()
    {
        Directory.Delete(SaveFolder, true);
    }
}
