using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The engine's world is one static whole, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the engine's part for the tests: each test starts in a fresh world, and these build the
/// objects that a scene or a prefab would hold.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Random.InitState(1);
    }

    /// <summary>An object as a scene holds it: named, tagged, under a parent.</summary>
    protected static GameObject Go(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// A behaviour on a new object that stays inactive, so its fields are set before its Awake as a
    /// scene's are; SetActive(true) on its object (or Show) wakes it.
    /// </summary>
    protected static T Make<T>(string name, GameObject parent = null, string tag = null) where T : Component
    {
        return Go(name, parent, tag, false).AddComponent<T>();
    }

    /// <summary>A behaviour on a new active object.</summary>
    protected static T Add<T>(string name, GameObject parent = null, string tag = null) where T : Component
    {
        return Go(name, parent, tag).AddComponent<T>();
    }

    protected static T Show<T>(T component) where T : Component
    {
        component.gameObject.SetActive(true);
        return component;
    }

    /// <summary>Names of the clips a source has played, in order.</summary>
    protected static List<string> Played(AudioSource source) => source.played.Select(c => c.name).ToList();

    /// <summary>
    /// The global AudioManager with both sources, a clip named after each AudioClip field, three
    /// cat clips and six guitar strings.
    /// </summary>
    protected static AudioManager Audio()
    {
        AudioManager audio = Make<AudioManager>("AudioManager");
        foreach (FieldInfo f in typeof(AudioManager).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(audio, new AudioClip(f.Name));
        audio.catAudioClipList = Enumerable.Range(1, 3).Select(i => new AudioClip("cat" + i)).ToList();
        audio.guitarLineList = Enumerable.Range(1, 6).Select(i => new AudioClip("string" + i)).ToList();
        audio.efxSource = audio.gameObject.AddComponent<AudioSource>();
        audio.uiSource = audio.gameObject.AddComponent<AudioSource>();
        return Show(audio);
    }

    protected static LevelLoader Loader(int level)
    {
        LevelLoader loader = Add<LevelLoader>("LevelLoader");
        loader.level = level;
        return loader;
    }

    /// <summary>
    /// The Main scene's frame for a level: the player, the camera, UICanvas, the AchievementController
    /// with the given achievements, the level's UI, the popups, and the Board with the level prefab
    /// (which holds the level's own objects). One frame runs, so every Start has run.
    /// </summary>
    protected static Board Level(int level, GameObject levelPrefab = null, params int[] achievements)
    {
        Player();
        Go("UICanvas");
        Add<GameUIView>("UI", null, "UI");
        Achievements(achievements);
        Popup("popup/VictoryPopup");
        Popup("popup/enterMirrorPopup");
        Popup<FailPopupView>("popup/FailPopup", fail =>
        {
            fail.backBtn = Add<Button>("back", fail.gameObject);
            fail.replayBtn = Add<Button>("replay", fail.gameObject);
        });
        Host.RegisterPrefab(Config.LevelGo() + level, levelPrefab ?? new GameObject("Level" + level));
        (LevelLoader.instance ?? Loader(level)).level = level;
        LevelLoader.instance.LoadLevel();
        Board board = Add<Board>("Board", null, "Board");
        Host.Frame();
        return board;
    }

    /// <summary>A puzzle panel, inactive until shown, with its close button and its reward.</summary>
    protected static T Panel<T>(GameObject winGo = null) where T : BaseUIGameController
    {
        T panel = Make<T>(typeof(T).Name);
        panel.closeBtn = Add<Button>("close", panel.gameObject);
        panel.winGo = winGo;
        return panel;
    }

    /// <summary>The player, named and tagged "Player", with its Animator, and the main camera.</summary>
    protected static PlayerMovement Player()
    {
        var camera = Add<Camera>("Main Camera", null, "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        PlayerMovement player = Add<PlayerMovement>("Player", null, "Player");
        player.gameObject.AddComponent<Animator>();
        player.userLight = Add<Light>("userLight", player.gameObject);
        return player;
    }

    /// <summary>The AchievementController tagged "Achievement", each index named "achi{i}", and its popup.</summary>
    protected static AchievementController Achievements(params int[] indexes)
    {
        AchievementController controller = Add<AchievementController>("AchievementController", null, "Achievement");
        controller.myAchievementList = indexes.Select(i => new AchievementStruct
        {
            index = i, name = "achi" + i, description = "desc" + i, showSprite = new Sprite("sprite" + i),
        }).ToList();
        Popup<AchievementPopupView>("popup/AchievementPopup", popup =>
        {
            popup.achieveImage = Add<Image>("image", popup.gameObject);
            popup.titleText = Add<Text>("title", popup.gameObject);
            popup.titleText.gameObject.AddComponent<Localize>();
            popup.descText = Add<Text>("desc", popup.gameObject);
            popup.descText.gameObject.AddComponent<Localize>();
        });
        return controller;
    }

    /// <summary>
    /// A prefab registered under a Resources path, with the given behaviour on its root; build adds
    /// its parts before it leaves the world.
    /// </summary>
    protected static T Popup<T>(string path, System.Action<T> build = null) where T : Component
    {
        T component = Make<T>(path.Split('/').Last());
        build?.Invoke(component);
        Host.RegisterPrefab(path, component.gameObject);
        component.gameObject.SetActive(true);
        return component;
    }

    protected static GameObject Popup(string path)
    {
        var go = new GameObject(path.Split('/').Last());
        Host.RegisterPrefab(path, go);
        return go;
    }

    /// <summary>The popups of that name now under UICanvas.</summary>
    protected static List<GameObject> Popups(string name)
    {
        var found = new List<GameObject>();
        foreach (Transform child in GameObject.Find("UICanvas").transform)
            if (child.name == name + "(Clone)") found.Add(child.gameObject);
        return found;
    }

    /// <summary>Drags a handler as the event system would: pointer down, drag to a world point, release.</summary>
    protected static void Drag(Component handler, Vector3 worldTo)
    {
        var data = new PointerEventData();
        Input.mousePosition = Camera.main.WorldToScreenPoint(handler.transform.position);
        ((IPointerDownHandler)handler).OnPointerDown(data);
        Input.mousePosition = Camera.main.WorldToScreenPoint(worldTo);
        ((IDragHandler)handler).OnDrag(data);
        ((IPointerUpHandler)handler).OnPointerUp(data);
    }

    /// <summary>A box collider of the given size on an object at a world point.</summary>
    protected static BoxCollider2D Box(GameObject go, Vector3 position, float size = 1)
    {
        go.transform.position = position;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        return box;
    }
}
