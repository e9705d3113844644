/*
 * Runs one level from start to finish without the editor. It registers the prefabs and the two
 * scene builders with Host, sets LevelLoader's level and loads its prefab, then loads CutScene.
 * CutSceneControl finds no cut scene for level 3 and loads Main, where Board puts a copy of the
 * level prefab under itself. Each step after that is a simulated click or button press followed by
 * a run of frames, so every component's Start and per-frame work has run before Report reads the
 * results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for one level: registers the prefabs and the CutScene and Main scenes,
/// builds them as the editor would have, then plays the level through the game's own buttons and
/// public methods, advancing frames, and prints what happened.
/// </summary>
public static class Program
{
    /// <summary>
    /// Level 3 has no pair in BuildCutScene, so CutScene goes straight on to Main; the same number
    /// also forms the prefab key in RegisterPrefabs.
    /// </summary>
    const int level = 3;

    public static void Main()
    {
        RegisterPrefabs();
        Host.RegisterScene("CutScene", BuildCutScene);
        Host.RegisterScene("Main", BuildMainScene);

        // The level map does this when its level button is pressed.
        LevelLoader loader = new GameObject("LevelLoader").AddComponent<LevelLoader>();
        // LoadLevel builds its key from this field, so the level has to be set before the call.
        loader.level = level;
        loader.LoadLevel();
        // Loading CutScene runs BuildCutScene. Its CutSceneControl.Start then loads Main during
        // the frames that follow.
        SceneManager.LoadScene("CutScene");
        Frames(0.1f);

        // LevelLoader.instance is still set after both scene loads because its Awake marked the
        // object DontDestroyOnLoad.
        Report("Scene loaded: " + SceneManager.GetActiveScene().name + ", level " + LevelLoader.instance.level);
        PlayerMovement player = GameObject.FindWithTag("Player").GetComponent<PlayerMovement>();

        // The cat's Item has type AchievementTrigger, so Item.Hit calls
        // UIAchievementTrigger.TriggerAchievement. That calls
        // AchievementController.activeDirection(7), and achievement 7 is the one added in
        // BuildMainScene.
        WalkTo(player, GameObject.Find("cat"));
        Report("Touched the cat: achievement 7 unlocked = " + (PlayerPrefs.GetInt(Config.AchievementPrefix() + 7) == 1)
            + ", popup: " + Texts("AchievementPopup(Clone)"));

        WalkTo(player, GameObject.Find("machine"));
        // GameObject.Find only returns active objects. The panel starts inactive in the prefab, so
        // this lookup only works after the machine has toggled it on.
        BinaryGameController puzzle = GameObject.Find("BinaryPuzzle").GetComponent<BinaryGameController>();
        Report("The machine opened its puzzle: " + puzzle.gameObject.activeSelf + ", player frozen: " + player.playerFreeze);

        // 123 is 0111 1011: the switches of weight 64, 32, 16, 8, 2 and 1.
        foreach (int i in new[] { 1, 2, 3, 4, 6, 7 })
        {
            // Invoking onClick stands in for a tap on the switch. Index i carries weight 2^(7-i),
            // so index 0 (128) and index 5 (4) stay off.
            puzzle.switcherArray[i].GetComponent<Button>().onClick.Invoke();
            Frames(0.1f);
        }
        Report("Puzzle solved: score " + puzzle.ScoreText.text);

        // For the victory check, the reward's Item, of type DeadGirl, has to reach
        // Board.StartFinish. That method plays successAudio and builds the victory popup under
        // UICanvas.
        Frames(1.5f);
        Report("Level won: victory popup shown = " + (GameObject.Find("VictoryPopup(Clone)") != null)
            + ", sounds: " + string.Join(", ", AudioManager.instance.efxSource.played.Select(c => c.name)));
        // StartFinish raises currentPlayMaxLevel to level + 1, which is 4, unless the stored value
        // is already higher.
        Report("maxLevel saved: " + PlayerPrefs.GetInt(Config.currentPlayMaxLevel));
    }

    static void Report(string line) => Console.WriteLine("== " + line);

    /// <summary>Advances frames; the Animator's controller asset would walk while isWalk is set.</summary>
    static void Frames(float seconds)
    {
        // Each pass is one 0.02 s frame, so 0.1 s gives about five frames. Because the float sum
        // accumulates rounding, there may be one more.
        for (float t = 0; t < seconds; t += 0.02f)
        {
            // The player is looked up on every frame because it exists only once Main has been
            // built. During CutScene the lookup is null and the frame just advances.
            GameObject player = GameObject.FindWithTag("Player");
            if (player != null)
            {
                Animator anim = player.GetComponent<Animator>();
                // There is no controller asset, so the state is picked by hand from the isWalk
                // flag.
                anim.Play(anim.GetBool("isWalk") ? "walk" : "idle");
            }
            Host.Frame(0.02f);
        }
    }

    static void WalkTo(PlayerMovement player, GameObject target)
    {
        // Camera.main finds the camera through its MainCamera tag, which is set in BuildMainScene.
        Host.Click(Camera.main.WorldToScreenPoint(target.transform.position));
        Frames(2f);
    }

    static string Texts(string name)
    {
        GameObject go = GameObject.Find(name);
        // A popup that was never built gives "none" instead of an empty list of texts.
        return go == null ? "none" : string.Join(" / ", go.GetComponentsInChildren<Text>().Select(t => t.text));
    }

    static void RegisterPrefabs()
    {
        // Board.buildPopup instantiates whatever is loaded here and parents it under UICanvas, so
        // plain empty objects are enough.
        Host.RegisterPrefab("popup/VictoryPopup", new GameObject("VictoryPopup"));
        Host.RegisterPrefab("popup/FailPopup", new GameObject("FailPopup"));

        var achievementPopup = new GameObject("AchievementPopup");
        AchievementPopupView view = achievementPopup.AddComponent<AchievementPopupView>();
        // The view's image and texts are filled in when an achievement unlocks. The texts also get
        // Localize components.
        view.achieveImage = Child(achievementPopup, "image").AddComponent<Image>();
        view.titleText = Child(achievementPopup, "title").AddComponent<Text>();
        view.titleText.gameObject.AddComponent<Localize>();
        view.descText = Child(achievementPopup, "desc").AddComponent<Text>();
        view.descText.gameObject.AddComponent<Localize>();
        Host.RegisterPrefab(Config.achievementPopup(), achievementPopup);

        // The key matches the one LevelLoader.LoadLevel builds: Config.LevelGo() + 3.
        Host.RegisterPrefab(Config.LevelGo() + level, BuildLevel());
    }

    /// <summary>The level prefab: a cat, a machine that opens the switch puzzle, and its reward.</summary>
    static GameObject BuildLevel()
    {
        var root = new GameObject("Level" + level);

        GameObject cat = Child(root, "cat");
        // The cat stands at x = -6 and the machine at x = 6. Both are at the player's height of y
        // = -3, so each walk is horizontal.
        Collider(cat, new Vector3(-6, -3, 0));
        cat.AddComponent<UIAchievementTrigger>().achiIndex = 7;
        // Item.Hit calls GetComponent<UIAchievementTrigger>() for this type, so both components
        // must be on the same object.
        cat.AddComponent<Item>().itemType = Item_type.AchievementTrigger;

        GameObject reward = Child(root, "reward");
        reward.AddComponent<Item>().itemType = Item_type.DeadGirl;
        // The reward starts hidden and is handed to the puzzle as winGo. Its DeadGirl type makes
        // Item.Hit call Board.StartFinish.
        reward.SetActive(false);

        GameObject panel = Child(root, "BinaryPuzzle");
        // The panel starts inactive. The machine's Item switches it on through changeGoList.
        panel.SetActive(false);
        BinaryGameController puzzle = panel.AddComponent<BinaryGameController>();
        puzzle.winGo = reward;
        puzzle.isHit = true;
        puzzle.closeBtn = Child(panel, "close").AddComponent<Button>();
        puzzle.ScoreText = Child(panel, "score").AddComponent<Text>();
        puzzle.TargetScoreText = Child(panel, "target").AddComponent<Text>();
        // There are eight switches, one per bit, so the puzzle can form any value from 0 to 255.
        for (int i = 0; i < 8; i++)
        {
            GameObject button = Child(panel, "switch" + i);
            button.AddComponent<Button>();
            UIBinarySwitcher switcher = button.AddComponent<UIBinarySwitcher>();
            switcher.activeGo = Child(button, "on");
            switcher.deactiveGo = Child(button, "off");
            puzzle.switcherArray.Add(switcher);
        }

        GameObject machine = Child(root, "machine");
        Collider(machine, new Vector3(6, -3, 0));
        Item item = machine.AddComponent<Item>();
        // ShowNextGo has no case of its own in Item.Hit, so it falls to the default branch. That
        // branch toggles every object in changeGoList, here the puzzle panel.
        item.itemType = Item_type.ShowNextGo;
        item.changeGoList.Add(panel);
        return root;
    }

    /// <summary>The CutScene scene: only level 1 has a cut scene, so level 3 goes on to Main at once.</summary>
    static void BuildCutScene()
    {
        var cutScene = new GameObject("Level1CutScene");
        // Only level 1 is paired with a cut scene object.
        new GameObject("CutSceneControl").AddComponent<CutSceneControl>()
            .levelCutSceneGoPairList.Add(new LevelCutSceneGoPair(1, cutScene));
    }

    static void BuildMainScene()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);

        var player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0, -3, 0);
        player.AddComponent<Animator>();
        player.AddComponent<PlayerMovement>();

        // Board.buildPopup finds this object by its name, UICanvas, not by a tag.
        new GameObject("UICanvas");
        // The UI tag is how Item.getItem and DragDropScene.deleteProp reach GameUIView.
        new GameObject("UI") { tag = "UI" }.AddComponent<GameUIView>();

        // Board, DragAchievementTrigger and UIAchievementTrigger all reach the controller through
        // the Achievement tag.
        var achievements = new GameObject("AchievementController") { tag = "Achievement" };
        achievements.AddComponent<AchievementController>().myAchievementList.Add(new AchievementStruct
        {
            index = 7, name = "Cat lover", description = "Touch the cat", showSprite = new Sprite("cat"),
        });

        var audioGo = new GameObject("AudioManager");
        audioGo.SetActive(false);
        AudioManager audio = audioGo.AddComponent<AudioManager>();
        // Reflection gives every public AudioClip field a clip named after that field. The names
        // in efxSource.played then show which sound methods ran.
        foreach (FieldInfo f in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            f.SetValue(audio, new AudioClip(f.Name));
        }
        audio.efxSource = audioGo.AddComponent<AudioSource>();
        audio.uiSource = audioGo.AddComponent<AudioSource>();
        audioGo.SetActive(true);

        // The Board tag is used by Item to reach hasFindNovel and StartFinish. Board.Start
        // instantiates the level prefab under this object.
        new GameObject("Board") { tag = "Board" }.AddComponent<Board>();
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        // Passing false keeps the child's local position, so children of a new parent start at its
        // origin.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static void Collider(GameObject go, Vector3 position)
    {
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>();
    }
}
