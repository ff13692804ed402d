// The host's part: starts the scene, runs frames and turns each typed command into the press that
// the scene's button or key would deliver. `dotnet run --project example [-- SAVE_FOLDER]`
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            Application.persistentDataPath = args[0];
        }
        Scene.Build();
        Engine.Frame();
        Print();
        string Line;
        while (!Engine.QuitRequested && (Line = Console.ReadLine()) != null)
        {
            Host.Do(Line);
            Print();
        }
    }

    static void Print()
    {
        foreach (string Logged in Engine.Log)
        {
            Console.WriteLine(Logged);
        }
        Engine.Log.Clear();
        Console.WriteLine(Host.Status());
    }
}

public static class Host
{
    static readonly Dictionary<string, Action<string>> Presses = new Dictionary<string, Action<string>>
    {
        { "play", a => Managers.gameManager.SetUpGame(false) },
        { "play2", a => Managers.gameManager.SetUpGame(true) },
        { "tap", a => Managers.observer.Deploy(false) },
        { "tap2", a => Managers.observer.Deploy(true) },
        { "boost", a => Managers.observer.BoostShip() },
        { "tutorial", a => Managers.uiManager.DisableTutorialScreen() },
        { "menu", a => Managers.uiManager.ToMainGameScreen() },
        { "shop", a => Managers.gameManager.ToShop() },
        { "ship", PressShip },
        { "video", a => Managers.unityAdManager.ShowRewardedAd() },
        { "noads", a => Managers.IAPManager.BuyRemoveAds() },
        { "share", a => Managers.shareManager.StartShareScreenshot() },
        { "photo", a => Managers.uiManager.ShowHidePhoto() },
        { "rate", a => Managers.uiManager.GoToRating() },
        { "leaderboard", a => Managers.googlePlayManager.ShowLeaderBoard() },
        { "achievements", a => Managers.googlePlayManager.ShowAchivements() },
        { "sfx", a => Managers.soundManager.SFXToggle(a == "off") },
        { "music", a => Managers.soundManager.MusicToggle(a == "off") },
        { "sfxvolume", a => Managers.soundManager.ChangeSFXVolume(float.Parse(a, CultureInfo.InvariantCulture)) },
        { "musicvolume", a => Managers.soundManager.ChangeMusicVolume(float.Parse(a, CultureInfo.InvariantCulture)) }
    };

    /// <summary>The screens or buttons that carry each press, as the scene places them.</summary>
    static readonly Dictionary<string, string[]> Carriers = new Dictionary<string, string[]>
    {
        { "play", new[] { "MainGameScreen" } },
        { "play2", new[] { "MainGameScreen" } },
        { "shop", new[] { "MainGameScreen" } },
        { "tap", new[] { "InGameScreen", "TwoPlayersInGameScreen" } },
        { "tap2", new[] { "TwoPlayersInGameScreen" } },
        { "boost", new[] { "BoostButton", "TwoPlayersBoostButton" } },
        { "tutorial", new[] { "TutorialScreen", "TwoPlayersTutorialScreen" } },
        { "menu", new[] { "GameOverScreen", "TwoPlayersGameOverScreen", "ShopScreen" } },
        { "ship", new[] { "ShopScreen" } },
        { "video", new[] { "VideoButton" } },
        { "noads", new[] { "RemoveAdsButton" } },
        { "share", new[] { "ShareButton" } },
        { "photo", new[] { "ShareButton" } }
    };

    /// <summary>
    /// Delivers one command, then runs one frame, or S seconds of frames for `wait S`. A press while
    /// the lock screen is up is caught by its blocker, and one whose button isn't shown can't be
    /// clicked; an exception in a press is logged, as Unity does.
    /// </summary>
    public static void Do(string command)
    {
        string[] Words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (Words.Length == 0)
        {
            return;
        }
        string Arg = Words.Length > 1 ? Words[1] : "";
        int Frames = 1;
        if (Words[0] == "wait")
        {
            Frames = (int)Math.Round(double.Parse(Arg, CultureInfo.InvariantCulture) * 60);
        }
        else if (Words[0] == "back")
        {
            Engine.Press(KeyCode.Escape);
        }
        else if (!Presses.ContainsKey(Words[0]))
        {
            Debug.Log("Unknown command: " + Words[0]);
        }
        else if (Scene.LockScreen.activeInHierarchy)
        {
            Debug.Log("Locked: " + Words[0] + " not delivered");
        }
        else if (Carriers.ContainsKey(Words[0]) && !Scene.Screens.Any(s => s.activeInHierarchy && Carriers[Words[0]].Contains(s.name)))
        {
            Debug.Log("Not shown: " + Words[0] + " not delivered");
        }
        else
        {
            try
            {
                Presses[Words[0]](Arg);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
        for (int I = 0; I < Frames && !Engine.QuitRequested; I++)
        {
            Engine.Frame();
        }
    }

    /// <summary>The shop item's Ship Button: selected in the event system, then clicked.</summary>
    static void PressShip(string name)
    {
        Transform Item = Scene.ShopContents.Cast<Transform>().FirstOrDefault(i => i.Find("SpaceShip Name").GetComponent<Text>().text == name);
        if (Item == null)
        {
            Debug.Log("No ship " + name + " in the shop");
            return;
        }
        GameObject ShipButton = Item.Find("Ship Button").gameObject;
        EventSystem.current.SetSelectedGameObject(ShipButton);
        ShipButton.GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>
    /// The screens and buttons that are up, their texts (the shop's as one entry per item), the
    /// game's numbers and where the planet is.
    /// </summary>
    public static string Status()
    {
        GameManager G = Managers.gameManager;
        List<GameObject> Up = Scene.Screens.Where(s => s.activeInHierarchy).ToList();
        IEnumerable<string> Texts = Up.SelectMany(s => s.transform.Cast<Transform>())
            .Select(t => t.GetComponent<Text>()).Where(t => t != null && t.gameObject.activeInHierarchy && t.text != "")
            .Select(t => t.gameObject.name + " " + t.text);
        if (Scene.ShopContents.gameObject.activeInHierarchy)
        {
            Texts = Texts.Concat(Scene.ShopContents.Cast<Transform>().Select(ShopItem));
        }
        IEnumerable<string> Planets = new[] { "Planet", "Sun", "BlackHole" }.SelectMany(GameObject.FindGameObjectsWithTag)
            .Where(p => p.transform.parent == null).Select(p => p.tag + " x " + p.transform.position.x.ToString("0.0", CultureInfo.InvariantCulture));
        return "[" + string.Join(" ", Up.Select(s => s.name)) + "] " + string.Concat(Texts.Select(t => t + " | ")) + "Score " + G.Score + " BestScore " + G.BestScore + " Crystalls " + G.Crystalls
            + " BoostCount " + G.BoostCount + " " + string.Join(" ", Planets);
    }

    /// <summary>A shop item as shown: the ship's name, its cost when locked or OWNED, then Current and New Item.</summary>
    static string ShopItem(Transform item)
    {
        Transform Unlock = item.Find("Unlock");
        return string.Join(" ", new[] { item.Find("SpaceShip Name"), Unlock.Find("Cost"), item.Find("OWNED"), item.Find("Current"), Unlock.Find("New Item") }
            .Where(t => t.gameObject.activeInHierarchy).Select(t => t.GetComponent<Text>() == null ? t.gameObject.name : t.GetComponent<Text>().text));
    }
}
