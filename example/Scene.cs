// The host's part: Unity would load the game's scene and prefabs; here the objects that the scripts
// look up or bind are built in code, every serialized field set as the inspector would. Art and
// sounds are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Build must run before Host reads Screens, LockScreen or ShopContents; Program calls it once,
/// ahead of the first frame.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Collidable puts every planet, sun and black hole prefab on this layer, and Observer's LM is
    /// the mask 1 &lt;&lt; 8 = 256, which selects this layer and no other.
    /// </summary>
    public const int PlanetLayer = 8;

    /// <summary>UIManager's screens and buttons, for the status line.</summary>
    public static readonly List<GameObject> Screens = new List<GameObject>();
    /// <summary>
    /// Built active, so from the start Host.Do turns away every command in its press table until
    /// this screen is hidden; wait and back still get through.
    /// </summary>
    public static GameObject LockScreen;
    /// <summary>
    /// Also handed to ShopManager, so Host's shop listing and ship presses read the very children
    /// that manager sees.
    /// </summary>
    public static RectTransform ShopContents;

    /// <summary>Builds the scene with its roots inactive, then wakes it as a scene load would.</summary>
    public static void Build()
    {
        Screens.Clear();
        GameObject Prefabs = Child("Prefabs", null);
        // Off for the whole build, so every prefab beneath it stays inactive in hierarchy and none
        // of its components runs as part of the live scene.
        Prefabs.SetActive(false);

        // These prefabs share their tags with live objects; Host.Status counts only tagged objects
        // that have no parent, which leaves out the copies under Prefabs.
        GameObject PlanetPrefab = Collidable("PlanetPrefab", Prefabs, "Planet");
        foreach (string Name in new[] { "Ring", "Flag", "PlanetColor", "PlanetSurface" })
        {
            Child(Name, PlanetPrefab, typeof(SpriteRenderer));
        }
        Child("Done", PlanetPrefab, typeof(Animator), typeof(SpriteRenderer));
        Child("Done2", PlanetPrefab, typeof(Animator), typeof(SpriteRenderer));
        // The prefab sits at the origin here, so this world position is also the point's offset
        // from the planet's centre: 1.2 right and 1.2 up.
        Child("SecondaryPlanetSpawnPoint", PlanetPrefab).transform.position = new Vector3(1.2f, 1.2f, 0);
        GameObject SecondaryPlanetPrefab = Collidable("SecondaryPlanetPrefab", Prefabs, "Planet");
        Child("PlanetColor", SecondaryPlanetPrefab, typeof(SpriteRenderer));
        Child("PlanetSurface", SecondaryPlanetPrefab, typeof(SpriteRenderer));

        // Cost and New Item sit under Unlock because Host.ShopItem looks them up there; with
        // Current, OWNED and New Item hidden, a fresh copy reads as just its name and cost.
        GameObject ShipItemPrefab = Child("ShipItemPrefab", Prefabs, typeof(RectTransform), typeof(Animator));
        Child("Ship Button", ShipItemPrefab, typeof(Image), typeof(Button));
        GameObject Unlock = Child("Unlock", ShipItemPrefab, typeof(RectTransform));
        Child("Cost", Unlock, typeof(Text));
        Child("New Item", Unlock, typeof(RectTransform)).SetActive(false);
        Child("Background", ShipItemPrefab, typeof(Image));
        GameObject Current = Child("Current", ShipItemPrefab, typeof(RectTransform));
        Current.tag = "CurrentShipPointer";
        Current.SetActive(false);
        Child("OWNED", ShipItemPrefab, typeof(RectTransform)).SetActive(false);
        Child("SpaceShip Name", ShipItemPrefab, typeof(Text));

        GameObject Canvas = Child("Canvas", null, typeof(RectTransform));
        Canvas.SetActive(false);
        GameObject Logo = Screen("GameLogoScreen", Canvas, true);
        LockScreen = Screen("LockControlsScreen", Canvas, true);
        GameObject MainGame = Screen("MainGameScreen", Canvas, true);
        Set(Child("PlayText", MainGame, typeof(Text), typeof(SetLocalizatedText)).GetComponent<SetLocalizatedText>(), "StringID", "tap_to_play");
        GameObject Shop = Screen("ShopScreen", Canvas, false);
        // A child of ShopScreen, so it is active in hierarchy only while that screen is, which is
        // when Status appends the shop items.
        ShopContents = Child("ShopContents", Shop, typeof(RectTransform)).GetComponent<RectTransform>();
        GameObject InGame = Screen("InGameScreen", Canvas, false);
        GameObject GameOver = Screen("GameOverScreen", Canvas, false);
        GameObject TwoPlayersInGame = Screen("TwoPlayersInGameScreen", Canvas, false);
        GameObject TwoPlayersGameOver = Screen("TwoPlayersGameOverScreen", Canvas, false);
        GameObject Tutorial = Screen("TutorialScreen", Canvas, false);
        GameObject TwoPlayersTutorial = Screen("TwoPlayersTutorialScreen", Canvas, false);
        GameObject BoostButton = Screen("BoostButton", InGame, false);
        GameObject TwoPlayersBoostButton = Screen("TwoPlayersBoostButton", TwoPlayersInGame, false);
        GameObject VideoButton = Screen("VideoButton", GameOver, false);
        GameObject RemoveAdsButton = Screen("RemoveAdsButton", Canvas, false);
        GameObject ShareButton = Screen("ShareButton", GameOver, false);
        ShareButton.AddComponent<Animator>();
        // Not made with Screen, so it never appears in the status line or in Host's carrier check;
        // it holds ShareManager's Source and ScoreText.
        GameObject ScorePicture = Child("ScorePicture", Canvas, typeof(RectTransform));

        GameObject Managers = Child("Managers", null);
        // Kept off while the managers' fields are filled, so none of them wakes with a reference
        // still unset.
        Managers.SetActive(false);
        SoundManager SoundM = Manager<SoundManager>(Managers, typeof(AudioSource));
        // 0.5 seconds gives Clip 22050 samples at 44100 Hz, which the AudioClip stub turns back
        // into a length of 0.5 s; the music clips get 20 s, or 882000 samples.
        Set(SoundM, "SoundList", new[] { "PlanetPop", "Crystal", "GameOver", "SpaceShipHyperJump" }
            .Select(n => new SoundItem(n, Clip(n, 0.5f))).ToList());
        SoundM.MusicList = new[] { "SpaceCraft", "DeepSpace" }.Select(n => new SoundItem(n, Clip(n, 20))).ToList();
        Manager<UnityAdManager>(Managers).zoneId = "";
        Manager<GameManager>(Managers);

        PlanetManager PlanetM = Manager<PlanetManager>(Managers);
        Set(PlanetM, "PlanetPrefab", PlanetPrefab);
        Set(PlanetM, "SecondaryPlanetPrefab", SecondaryPlanetPrefab);
        Set(PlanetM, "PlanetSurfacesPrefabs", new[] { new Sprite(), new Sprite(), new Sprite() });
        Set(PlanetM, "SunPrefab", Collidable("SunPrefab", Prefabs, "Sun"));
        Set(PlanetM, "BlackHolePrefab", Collidable("BlackHolePrefab", Prefabs, "BlackHole"));

        Observer Obs = Manager<Observer>(Managers);
        Set(Obs, "PackagePrefab", Child("PackagePrefab", Prefabs, typeof(Package)));
        Set(Obs, "CrystallPrefab", Child("CrystallPrefab", Prefabs, typeof(SpriteRenderer)));
        Set(Obs, "LM", (LayerMask)(1 << PlanetLayer));

        Set(Manager<StarsManager>(Managers), "StarsGO", Child("Stars", null, typeof(ParticleSystem), typeof(ParticleSystemRenderer)));

        ShopManager ShopM = Manager<ShopManager>(Managers);
        Set(ShopM, "ShopContents", ShopContents);
        Set(ShopM, "ShipItemPrefab", ShipItemPrefab);
        ShopM.CurrentShipName = "Stariee";
        ShopM.AllShips = new List<Ship>
        {
            new Ship("Stariee", 0, true, false, Child("Stariee", Prefabs, typeof(SpriteRenderer), typeof(Animator))),
            new Ship("Zipper", 100, false, false, Child("Zipper", Prefabs, typeof(SpriteRenderer), typeof(Animator))),
            new Ship("Nova", 300, false, true, Child("Nova", Prefabs, typeof(SpriteRenderer), typeof(Animator)))
        };
        foreach (Ship S in ShopM.AllShips)
        {
            S.ShipPrefab.GetComponent<SpriteRenderer>().sprite = new Sprite();
        }

        UIManager UIM = Manager<UIManager>(Managers);
        // Binds by name: each object's name is also the name of the UIManager field it fills, so
        // the two must be renamed together.
        foreach (GameObject S in new[] { Logo, LockScreen, MainGame, Shop, InGame, GameOver, TwoPlayersInGame, TwoPlayersGameOver, Tutorial, TwoPlayersTutorial, BoostButton, TwoPlayersBoostButton, VideoButton, RemoveAdsButton, ShareButton })
        {
            Set(UIM, S.name, S);
        }
        GameObject[] TextParents = { InGame, TwoPlayersInGame, GameOver, TwoPlayersGameOver, GameOver, TwoPlayersGameOver, Canvas, BoostButton, TwoPlayersBoostButton, TwoPlayersGameOver };
        string[] TextNames = { "ScoreText", "TwoPlayerScoreText", "GameOverScoreText", "TwoPlayerGameOverScoreText", "GameOverBestScoreText",
            "TwoPlayerGameOverBestScoreText", "CrystallsCountText", "BoostCountText", "TwoPlayerBoostCountText", "WinnerText" };
        for (int I = 0; I < TextNames.Length; I++)
        {
            Set(UIM, TextNames[I], Child(TextNames[I], TextParents[I], typeof(Text)).GetComponent<Text>());
        }
        // Must follow the loop above, which creates the BoostCountText and TwoPlayerBoostCountText
        // children that these Find calls need.
        Set(BoostButton.transform.Find("BoostCountText").gameObject.AddComponent<SetValue>(), "VariableName", "BoostCount");
        Set(TwoPlayersBoostButton.transform.Find("TwoPlayerBoostCountText").gameObject.AddComponent<SetValue>(), "VariableName", "BoostCount");

        Manager<ShipManager>(Managers);
        Manager<AdMobManager>(Managers);
        Manager<LocalizationManager>(Managers).gameObject.tag = "LocalizationManager";
        Manager<GooglePlayManager>(Managers);
        Manager<IAPManager>(Managers);
        ShareManager ShareM = Manager<ShareManager>(Managers);
        ShareM.Source = Child("Source", ScorePicture, typeof(RawImage)).GetComponent<RawImage>();
        ShareM.Source.texture = new RenderTexture(256, 256, 24);
        ShareM.ScoreText = Child("ScoreText", ScorePicture, typeof(Text)).GetComponent<Text>();
        ShareM.ScreenPhoto = Child("ScreenPhoto", ShareButton, typeof(RawImage)).GetComponent<RawImage>();
        // Here Managers is the root GameObject; it gets the Managers component, whose static
        // fields Host uses to reach each manager.
        Managers.AddComponent<Managers>();

        Child("EventSystem", null, typeof(EventSystem));
        Managers.SetActive(true);
        Canvas.SetActive(true);
    }

    /// <summary>A child of the parent (or a root) with the components; RectTransform and UI types make it a UI object.</summary>
    static GameObject Child(string name, GameObject parent, params Type[] components)
    {
        // A requested RectTransform or any UnityEngine.UI type (Text, Image, Button, RawImage)
        // makes a UI object: e.g. Child("Cost", Unlock, typeof(Text)) is created with a
        // RectTransform in place of a plain Transform.
        bool Ui = components.Any(t => t == typeof(RectTransform) || t.Namespace == "UnityEngine.UI");
        GameObject Go = Ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        Go.transform.SetParent(parent == null ? null : parent.transform);
        // RectTransform is skipped because the constructor has already given the object one.
        foreach (Type T in components.Where(t => t != typeof(RectTransform)))
        {
            Go.AddComponent(T);
        }
        return Go;
    }

    /// <summary>
    /// Registers the object in Screens, the list that Status and Host's carrier check read, even
    /// for buttons such as BoostButton; only GameLogoScreen, LockControlsScreen and MainGameScreen
    /// are built active.
    /// </summary>
    static GameObject Screen(string name, GameObject parent, bool active)
    {
        GameObject Go = Child(name, parent, typeof(RectTransform));
        Go.SetActive(active);
        Screens.Add(Go);
        return Go;
    }

    /// <summary>A planet-layer object with a circle collider, as planets, suns and black holes are.</summary>
    static GameObject Collidable(string name, GameObject parent, string tag)
    {
        GameObject Go = Child(name, parent, typeof(CircleCollider2D));
        Go.GetComponent<CircleCollider2D>().radius = 1.5f;
        Go.tag = tag;
        Go.layer = PlanetLayer;
        return Go;
    }

    /// <summary>A Managers child named after its manager, with the components it needs before it.</summary>
    static T Manager<T>(GameObject managers, params Type[] alongside) where T : Component
    {
        // Components in alongside come before T, so SoundManager is added after its AudioSource;
        // the child takes T's type name, e.g. "SoundManager".
        return Child(typeof(T).Name, managers, alongside.Concat(new[] { typeof(T) }).ToArray()).GetComponent<T>();
    }

    static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    /// <summary>What the inspector does: sets a serialized field, private or not.</summary>
    static void Set(object target, string field, object value)
    {
        // Looks only at instance fields of the target's own type, public or not, so a private
        // field declared in a base class is not found; for an unknown name GetField gives null and
        // SetValue then throws a NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
