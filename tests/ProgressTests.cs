/*
 * Tests level progress and achievements from start to finish: the level map and its hidden level,
 * the win and fail paths that write saved progress, the achievement ladders, and the achievement
 * scene. Each test builds its scene objects through the GameTest helpers and seeds PlayerPrefs
 * where a state matters. It then drives buttons, triggers and the Host clock, and checks saved
 * prefs, the active scene name, spawned popups and the clip names played on the audio sources. Map
 * builds a level map with a chosen number of buttons and registers every scene it can load. Slot
 * and Unlocked support the achievement checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ProgressTests : GameTest
{
    [Fact]
    public void MapOpensOnlyUnlockedLevels()
    {
        AudioManager audio = Audio();
        Loader(0);
        GameObject prefab = Popup("levels/Level2");
        // A saved max level of 2 leaves the first two of the three map buttons playable and the
        // third locked.
        PlayerPrefs.SetInt(Config.currentPlayMaxLevel, 2);
        LevelsUIView map = Map(3);
        Text[] titles = map.levels.GetComponentsInChildren<MapChooseBtnControl>().Select(b => b.title).ToArray();
        Button[] buttons = map.levels.GetComponentsInChildren<Button>();
        // titles[1] belongs to the second button, level 2, so it reads "2" and is shown, while the
        // locked third title stays hidden.
        Assert.Equal("2", titles[1].text);
        Assert.True(titles[1].gameObject.activeSelf);
        Assert.False(titles[2].gameObject.activeSelf);
        // Pressing the locked button loads nothing, so the active scene name stays empty.
        buttons[2].onClick.Invoke();
        Assert.Equal("", SceneManager.GetActiveScene().name);
        // The level 2 button records the level and its prefab at once; the scene change only shows
        // after the next frame.
        buttons[1].onClick.Invoke();
        Assert.Equal(2, LevelLoader.instance.level);
        Assert.Same(prefab, LevelLoader.instance.levelPrefab);
        Host.Frame();
        Assert.Equal("CutScene", SceneManager.GetActiveScene().name);
        // cut2 is the object that Map's CutScene builder pairs with level 2.
        Assert.True(GameObject.Find("cut2").activeSelf);
        // A click anywhere leaves the cut scene for Main.
        Host.Click(Vector3.zero);
        Host.Frame();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        map.homeBtn.onClick.Invoke();
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        // Three buttons were pressed but only two menu clicks are recorded.
        Assert.Equal(new[] { "menuBtnClick", "menuBtnClick" }, Played(audio.uiSource));
    }

    /// <summary>
    /// Row one: twenty finished levels with two memories shows the hidden-level info but not the
    /// level. Row two: three memories without the twenty-level flag shows the hidden level itself.
    /// </summary>
    [Theory]
    [InlineData(1, 2, true, false)]
    [InlineData(0, 3, false, true)]
    public void HiddenLevelsFollowProgress(int twenty, int memories, bool infoShown, bool hiddenShown)
    {
        Loader(0);
        PlayerPrefs.SetInt(Config.isFinishTwentyLevels, twenty);
        // Memory flags are keyed from is_Collect_Memory_1 upward, so memories is how many of them
        // are set.
        for (int i = 1; i <= memories; i++)
            PlayerPrefs.SetInt("is_Collect_Memory_" + i, 1);
        LevelsUIView map = Map(1);
        Assert.Equal(infoShown, map.hiddenInfoLevels[0].activeSelf);
        Assert.Equal(hiddenShown, map.hiddenLevelGo.activeSelf);
        // The hidden button starts level 21 and loads Main only when the hidden level is visible;
        // otherwise the level stays 0 and no scene loads.
        map.hiddenLevelBtn.onClick.Invoke();
        Assert.Equal(hiddenShown ? 21 : 0, LevelLoader.instance.level);
        Host.Frame();
        Assert.Equal(hiddenShown ? "Main" : "", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SuccessTriggerCountWinsTheLevel()
    {
        AudioManager audio = Audio();
        // Level 5 is in play, so a win saves 6 as the highest playable level.
        Board board = Level(5);
        SuccessTrigger trigger = Add<SuccessTrigger>("successTrigger", null, "successTrigger");
        Host.Frame();
        // Nothing is checked until the clock has run 1.1 seconds past the second counter hit.
        trigger.addCounter();
        trigger.addCounter();
        Host.Run(1.1f);
        Assert.Equal(6, PlayerPrefs.GetInt(Config.currentPlayMaxLevel));
        Assert.Single(Popups("VictoryPopup"));
        Assert.Contains("normalSuccessAudio", Played(audio.efxSource));
    }

    /// <summary>
    /// Row one: winning level 3 with 8 already saved keeps 8, so progress is not lowered. Row two:
    /// winning level 20 raises it to 21 and sets the twenty-levels flag.
    /// </summary>
    [Theory]
    [InlineData(3, 8, 8, 0)]
    [InlineData(20, 20, 21, 1)]
    public void DeadGirlWinRaisesProgressOnly(int level, int saved, int max, int twenty)
    {
        PlayerPrefs.SetInt(Config.currentPlayMaxLevel, saved);
        Level(level);
        Item girl = Add<Item>("girl");
        girl.itemType = Item_type.DeadGirl;
        girl.Hit();
        Assert.Equal(max, PlayerPrefs.GetInt(Config.currentPlayMaxLevel));
        Assert.Equal(twenty, PlayerPrefs.GetInt(Config.isFinishTwentyLevels));
        Assert.Single(Popups("VictoryPopup"));
    }

    [Theory]
    [InlineData("replay", "Main")]
    [InlineData("back", "Home")]
    public void FailedDropOpensFailPopup(string button, string scene)
    {
        AudioManager audio = Audio();
        // Registers the scene the pressed popup button should load: Main for replay, Home for
        // back.
        Host.RegisterScene(scene, () => { });
        Level(4);
        DragTarget fire = Add<DragTarget>("fire");
        fire.dragNameList = new List<string> { "hand" };
        fire.dragTypeList = new List<Drag_Type> { Drag_Type.TriggleFail };
        Host.Frame();
        // With drag type TriggleFail, dropping a listed item counts as used (true) and fails the
        // level.
        Assert.True(fire.useItemToItem("hand"));
        Host.Frame();
        Assert.Equal(new[] { "normalFailAudio" }, Played(audio.efxSource));
        // Only the first seven characters of the multi-fail record are compared.
        Assert.Equal("0000100", PlayerPrefs.GetString(Config.AchievementMultiFail()).Substring(0, 7));
        Popups("FailPopup").Single().transform.Find(button).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Each row lists the levels failed in turn and the ladder achievements expected afterwards.
    /// Repeats of one level unlock nothing, while three, six and nine distinct levels unlock 31,
    /// then 32, then 33.
    /// </summary>
    [Theory]
    [InlineData("5,5,5", "")]
    [InlineData("1,2,3", "31")]
    [InlineData("1,2,3,4,5,6", "31,32")]
    [InlineData("1,2,3,4,5,6,7,8,9", "31,32,33")]
    public void FailuresInDistinctLevelsClimbTheLadder(string levels, string unlocked)
    {
        // The trailing numbers are the level's achievement indexes, here the three ladder steps.
        Board board = Level(1, null, 31, 32, 33);
        foreach (string level in levels.Split(','))
        {
            // Each failure is booked against the level set just before StartFailFinish, so the
            // loop stands for failing that sequence of levels.
            LevelLoader.instance.level = int.Parse(level);
            board.StartFailFinish();
        }
        string[] expected = unlocked.Split(',', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(expected, Unlocked(31, 32, 33));
        // One popup appears per newly unlocked achievement.
        Assert.Equal(expected.Length, Popups("AchievementPopup").Count);
    }

    [Fact]
    public void CatTouchesInEightLevelsReachTheTopTier()
    {
        Go("UICanvas");
        AchievementController achievements = Achievements(34, 35, 36);
        // Cat touches recorded in eight distinct levels reach all three cat tiers, 34 to 36, and
        // leave 31 and the multi-fail record untouched.
        for (int level = 1; level <= 8; level++)
            achievements.saveInfoToCheckActive(ACHIEVE_MULTI_TYPE.CAT, level);
        Assert.Equal(new[] { "34", "35", "36" }, Unlocked(31, 34, 35, 36));
        Assert.False(PlayerPrefs.HasKey(Config.AchievementMultiFail()));
    }

    [Fact]
    public void AchievementItemAnnouncesOnce()
    {
        AudioManager audio = Audio();
        Level(2, null, 5);
        Item item = Add<Item>("medal");
        item.itemType = Item_type.AchievementTrigger;
        item.gameObject.AddComponent<UIAchievementTrigger>().achiIndex = 5;
        // The second hit must not announce again: exactly one popup and one achievement sound
        // follow.
        item.Hit();
        item.Hit();
        Host.Frame();
        // The popup shows the title, description and sprite of entry 5, the index set on the
        // trigger.
        AchievementPopupView popup = Popups("AchievementPopup").Single().GetComponent<AchievementPopupView>();
        Assert.Equal("achi5", popup.titleText.text);
        Assert.Equal("desc5", popup.descText.text);
        Assert.Equal("sprite5", popup.achieveImage.sprite.name);
        Assert.Equal(new[] { "uiAchiceveGet" }, Played(audio.uiSource));
    }

    /// <summary>
    /// Row one: the key unlocks listed achievement 7 with a popup. Row two: a stone, not the
    /// trigger's item, does nothing. Row three: the key in a level listing only 8 still sets flag 7
    /// but shows no popup.
    /// </summary>
    [Theory]
    [InlineData("key", 7, 1, 1)]
    [InlineData("stone", 7, 0, 0)]
    [InlineData("key", 8, 1, 0)]
    public void DroppedItemUnlocksItsAchievement(string item, int listed, int flag, int popups)
    {
        Level(2, null, listed);
        DragTarget door = Add<DragTarget>("door");
        door.dragNameList = new List<string> { "key", "stone" };
        door.dragTypeList = new List<Drag_Type> { Drag_Type.None, Drag_Type.None };
        DragAchievementTrigger trigger = door.gameObject.AddComponent<DragAchievementTrigger>();
        trigger.itemName = "key";
        trigger.achiIndex = 7;
        Host.Frame();
        door.useItemToItem(item);
        Assert.Equal(flag, PlayerPrefs.GetInt(Config.AchievementPrefix() + 7));
        Assert.Equal(popups, Popups("AchievementPopup").Count);
    }

    [Fact]
    public void AchievementSceneListsUnlockedFirst()
    {
        AudioManager audio = Audio();
        Host.RegisterScene("Home", () => { });
        // Achievements 7 and 12 start unlocked.
        PlayerPrefs.SetInt(Config.AchievementPrefix() + 7, 1);
        PlayerPrefs.SetInt(Config.AchievementPrefix() + 12, 1);
        AchievementSceneControl scene = Make<AchievementSceneControl>("scene");
        scene.couldUseAchiIndexList = new List<int> { 3, 7, 12 };
        scene.myAchiCtrl = Achievements(3, 7, 12, 37);
        scene.homeButton = Add<Button>("home", scene.gameObject);
        scene.defaultSprite = new Sprite("locked");
        scene.mySignalAchiCtrlList = Enumerable.Range(0, 3).Select(i => Slot(scene.gameObject)).ToList();
        Show(scene);
        Host.Frame();
        // Three slots are filled: unlocked 12 first with its sprite and description, then 3 and 37
        // as locked, each with defaultSprite and an empty description.
        Assert.Equal(new[] { "achi12/sprite12/desc12", "achi3/locked/", "achi37/locked/" },
            scene.mySignalAchiCtrlList.Select(s => s.titleText.text + "/" + s.achiImage.sprite.name + "/" + s.descText.text));
        scene.homeButton.onClick.Invoke();
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "menuBtnClick" }, Played(audio.uiSource));
    }

    /// <summary>
    /// Builds a level map with the given number of level buttons, each carrying a Button and an
    /// inactive title Text, plus the home, hidden-info and hidden-level objects. It registers
    /// CutScene, Main and Home so that scene loads can be observed, and the CutScene builder pairs
    /// level 2 with the inactive cut2 object.
    /// </summary>
    private static LevelsUIView Map(int buttons)
    {
        Host.RegisterScene("CutScene", () =>
        {
            CutSceneControl cutScene = Make<CutSceneControl>("CutScene");
            cutScene.levelCutSceneGoPairList.Add(new LevelCutSceneGoPair(2, Go("cut2", cutScene.gameObject, null, false)));
            Show(cutScene);
        });
        Host.RegisterScene("Main", () => { });
        Host.RegisterScene("Home", () => { });
        LevelsUIView map = Make<LevelsUIView>("Map");
        map.levels = Go("levels", map.gameObject);
        for (int i = 1; i <= buttons; i++)
        {
            MapChooseBtnControl button = Add<MapChooseBtnControl>("level" + i, map.levels);
            button.gameObject.AddComponent<Button>();
            button.title = Go("title", button.gameObject, null, false).AddComponent<Text>();
        }
        map.homeBtn = Add<Button>("home", map.gameObject);
        map.hiddenInfoLevels = new List<GameObject> { Go("info", map.gameObject) };
        map.hiddenLevelGo = Go("hidden", map.gameObject);
        map.hiddenLevelBtn = map.hiddenLevelGo.AddComponent<Button>();
        Show(map);
        Host.Frame();
        return map;
    }

    /// <summary>
    /// Builds one achievement slot with the image, title and description that the scene fills in.
    /// </summary>
    private static SignelAchiControl Slot(GameObject parent)
    {
        SignelAchiControl slot = Add<SignelAchiControl>("slot", parent);
        slot.achiImage = Add<Image>("image", slot.gameObject);
        slot.titleText = Add<Text>("title", slot.gameObject);
        slot.descText = Add<Text>("desc", slot.gameObject);
        return slot;
    }

    /// <summary>
    /// Returns, in the given order, the indexes whose achievement flag is 1, as strings so they
    /// compare directly with the expected split lists.
    /// </summary>
    private static IEnumerable<string> Unlocked(params int[] indexes) =>
        indexes.Where(i => PlayerPrefs.GetInt(Config.AchievementPrefix() + i) == 1).Select(i => i.ToString());
}
