/*
 * Drives the game's drag-and-drop inventory through the stub engine. Items picked up become props
 * in the UI's item list, and props and cards are dragged with simulated pointer events onto
 * DragTarget boxes, frames or a grid. Each test then asserts which objects turned on or off, which
 * popups were cloned under UICanvas, which clips played and whether the player is frozen. Level
 * must run first, because Ui and Me look up the objects it tags UI and Player. The helpers keep
 * each behaviour inactive until its fields are set and then show it, so its Awake sees the
 * finished setup; Host.Frame or Host.Run then advances the world.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : GameTest
{
    /// <summary>
    /// Looked up anew on each use by the UI tag that Level gives the GameUIView object, so it only
    /// works once Level has run.
    /// </summary>
    private static GameUIView Ui => GameObject.FindWithTag("UI").GetComponent<GameUIView>();

    /// <summary>
    /// Found by the Player tag that Level's Player helper sets.
    /// </summary>
    private static PlayerMovement Me => GameObject.FindWithTag("Player").GetComponent<PlayerMovement>();

    /// <summary>
    /// An inactive DragDropScene under the UI at local (-5,0,0). The first test drops it on empty
    /// space and expects it back at exactly this spot, and a pickup is expected to turn it on.
    /// </summary>
    private static DragDropScene Prop(string name)
    {
        var prop = Make<DragDropScene>(name, Ui.gameObject);
        prop.transform.localPosition = new Vector3(-5, 0, 0);
        return prop;
    }

    /// <summary>
    /// Each (name, type) pair becomes one index in two parallel lists, so a name's drag type is the
    /// entry at the same position. set runs while the object is still inactive, so the target's
    /// Awake sees its changes. Show then wakes it, and one frame runs its Start.
    /// </summary>
    private static DragTarget Target(System.Action<DragTarget> set, params (string name, Drag_Type type)[] entries)
    {
        var target = Make<DragTarget>("target");
        target.dragNameList = entries.Select(e => e.name).ToList();
        target.dragTypeList = entries.Select(e => e.type).ToList();
        target.readyToChangeGoList = new List<GameObject>();
        // Starting at None lets the drag-type test report get only when the GetItem type changes
        // it.
        target.gameObject.AddComponent<Item>().itemType = Item_type.None;
        target.gameObject.AddComponent<SpriteRenderer>();
        target.gameObject.AddComponent<Animator>();
        // A unit box centred at (3,0,0) at scale one spans x 2.5 to 3.5 and y -0.5 to 0.5, so a
        // drop at the origin misses it and a drop at the target's position hits it.
        Box(target.gameObject, new Vector3(3, 0, 0));
        set?.Invoke(target);
        Show(target);
        Host.Frame();
        return target;
    }

    [Fact]
    public void GotItemGoesToTheInventoryAndWinsOnItsTarget()
    {
        var audio = Audio();
        Level(3);
        var prop = Prop("key");
        var item = Add<Item>("key");
        // The item and the prop share the name key. The hit is expected to put the prop in the
        // UI's list, show the prop and hide the picked item.
        item.Hit();
        Assert.Equal(new[] { prop }, Ui.itemList);
        Assert.True(prop.gameObject.activeSelf);
        Assert.False(item.gameObject.activeSelf);
        var target = Target(null, ("key", Drag_Type.DeadGirl));
        // The origin lies outside the target's box, so this drop fails and the prop must return to
        // its local (-5,0,0); this try accounts for dragStnWrong below.
        Drag(prop, Vector3.zero);
        Assert.Equal(new Vector3(-5, 0, 0), prop.transform.localPosition);
        Drag(prop, target.transform.position);
        // Destroy only adds the object to Host.pending, so a frame passes before the prop is
        // checked to compare equal to null.
        Host.Frame();
        Assert.True(prop == null);
        Assert.Empty(Ui.itemList);
        Assert.Single(Popups("VictoryPopup"));
        // Trace of the clips: pickUpStn for the hit, then dragStn and dragStnWrong for the missed
        // drop, then dragStn and dragStnRight for the drop on the target.
        Assert.Equal(new[] { "pickUpStn", "dragStn", "dragStnWrong", "dragStn", "dragStnRight" }, Played(audio.uiSource));
    }

    /// <summary>
    /// Each expected string is the State words after one second, then, if they differ, after five
    /// seconds, joined by |. For example, LevelCubeAnimation shows run at first and later b run c1
    /// c2, while a row without | means both looks matched.
    /// </summary>
    [Theory]
    [InlineData(Drag_Type.DeadGirl, "a b win normalSuccessAudio")]
    [InlineData(Drag_Type.GetItem, "a b get clip")]
    [InlineData(Drag_Type.TriggleFail, "fail normalFailAudio")]
    [InlineData(Drag_Type.ActiveOtherGo, "o gone state water")]
    [InlineData(Drag_Type.AnimationAndChangeSprite, "run mixMachine|a b mixMachine")]
    [InlineData(Drag_Type.LevelCubeAnimation, "run|b run c1 c2")]
    [InlineData(Drag_Type.LevelCookMachineAnim, "b off|a b off clip")]
    [InlineData(Drag_Type.LevelEvilSpriteAnim, "clip|a b clip")]
    [InlineData(Drag_Type.DefaultUse, "a b clip")]
    [InlineData(Drag_Type.TriggerSuccessCount, "a b count clip")]
    [InlineData(Drag_Type.ItemRunAnim, "run count clip")]
    [InlineData(Drag_Type.NovelPart, "a b novel")]
    public void EachDragTypeHasItsEffectAtItsTime(Drag_Type type, string expected)
    {
        var audio = Audio();
        var board = Level(5);
        // a and b start inactive, so their words show only when the drag turns them on; o starts
        // active.
        GameObject a = Go("a", null, null, false), b = Go("b", null, null, false), o = Go("o");
        var counter = Add<SuccessTrigger>("count", null, "successTrigger");
        var pot = Add<LevelStateManager>("pot", null, "LevelSateManager");
        // The word state means the pot moved past Water. The word water means its waterSound was
        // heard on efxSource. The tags let the game find the counter and the pot, the latter
        // spelled LevelSateManager.
        pot.userOperateFlowerState = UserOperateFlowerState.Water;
        pot.waterSound = new AudioClip("water");
        var target = Target(t =>
        {
            t.readyToChangeGoList.AddRange(new[] { a, b });
            t.otherGo = o;
            t.targetClip = new AudioClip("clip");
            t.needClipList = new List<AudioClip> { new AudioClip("c1"), new AudioClip("c2") };
        }, ("key", type));
        var (anim, box, item) = (target.GetComponent<Animator>(), target.GetComponent<BoxCollider2D>(), target.GetComponent<Item>());
        // Words come in this fixed order, then the efxSource clip names in play order. gone holds
        // when the target compares equal to null or is not active and enabled.
        string State() => string.Join(" ", new (bool, string)[]
        {
            (a.activeSelf, "a"), (b.activeSelf, "b"), (o.activeSelf, "o"), (!target || !target.isActiveAndEnabled, "gone"),
            (anim && anim.GetBool("run"), "run"), (Popups("VictoryPopup").Any(), "win"),
            (Popups("FailPopup").Any(), "fail"), (item && item.itemType == Item_type.GetItem, "get"),
            (board.hasFindNovel.Any(), "novel"), (counter.currentCount > 0, "count"),
            (pot.userOperateFlowerState > UserOperateFlowerState.Water, "state"), (box && !box.enabled, "off"),
        }.Where(t => t.Item1).Select(t => t.Item2).Concat(Played(audio.efxSource)));
        target.useItemToItem("key");
        // The first look is one second after the use, and the second comes after four more
        // seconds.
        Host.Run(1);
        var now = State();
        Host.Run(4);
        Assert.Equal(expected, string.Join("|", new[] { now, State() }.Distinct()));
    }

    [Fact]
    public void CounterTargetFiresFromItsCountAndUnlocksOnlyForItsItem()
    {
        // Achievement index 5 is set up so that the trigger on key below has a popup to show.
        Level(3, null, 5);
        var target = Target(t =>
        {
            t.isCounter = true;
            t.targetCounter = 2;
            var trigger = t.gameObject.AddComponent<DragAchievementTrigger>();
            trigger.itemName = "key";
            trigger.achiIndex = 5;
        }, ("stone", Drag_Type.DeadGirl), ("key", Drag_Type.DeadGirl));
        Assert.False(target.useItemToItem("apple"));
        Assert.True(target.useItemToItem("stone"));
        Assert.Empty(Popups("VictoryPopup"));
        Assert.Empty(Popups("AchievementPopup"));
        Assert.True(target.useItemToItem("key"));
        Assert.Single(Popups("VictoryPopup"));
        Assert.Single(Popups("AchievementPopup"));
        Assert.True(target.useItemToItem("stone"));
        Assert.Equal(2, Popups("VictoryPopup").Count);
    }

    [Theory]
    [InlineData(7, Drag_Type.ShowChooseToSuccess, "", "ok")]
    [InlineData(10, Drag_Type.ShowChooseToGet, "2", "ok")]
    [InlineData(17, Drag_Type.ShowChooseToSuccess, "3", "no")]
    public void ChoiceTurnsPagesUnlocksAndEndsAsItsButtonSays(int level, Drag_Type type, string prefab, string end)
    {
        Level(level, null, 6);
        // The choice prefab is registered under Config.showChoose() plus the row's suffix. Level
        // 10 uses the path ending in 2, level 17 the one ending in 3, and level 7 the bare path.
        Popup<chooseManager>(Config.showChoose() + prefab, cm =>
        {
            cm.successButtonList.Add(Add<Button>("ok", cm.gameObject));
            cm.failButtonList.Add(Add<Button>("no", cm.gameObject));
            cm.nextPageList.Add(Add<Button>("next", cm.gameObject));
            cm.pageList.AddRange(new[] { Go("page1", cm.gameObject), Go("page2", cm.gameObject) });
            cm.achieveChoose = new ChooseToAchieveMentStruct { achiIndex = 6, achiButoon = Add<Button>("achi", cm.gameObject) };
        });
        var target = Target(null, ("key", type));
        target.useItemToItem("key");
        Host.Frame();
        var choice = Ui.GetComponentInChildren<chooseManager>();
        Assert.True(Me.playerFreeze);
        choice.nextPageList[0].onClick.Invoke();
        // Pressing next is expected to hide the first page and show the second.
        Assert.Equal(new[] { false, true }, choice.pageList.Select(p => p.activeSelf));
        choice.achieveChoose.achiButoon.onClick.Invoke();
        Assert.Single(Popups("AchievementPopup"));
        // Find picks the ok or no button built above, by the row's end name.
        choice.transform.Find(end).GetComponent<Button>().onClick.Invoke();
        Host.Frame();
        // Each level expects one outcome: 7 a VictoryPopup, 17 a FailPopup, 10 the target turned
        // off.
        Assert.Equal(level == 7, Popups("VictoryPopup").Any());
        Assert.Equal(level == 17, Popups("FailPopup").Any());
        Assert.Equal(level == 10, !target.gameObject.activeSelf);
        Assert.False(Me.playerFreeze);
        Assert.True(choice == null);
    }

    [Theory]
    [InlineData("seed", 0, "emptyPotGo")]
    [InlineData("seed", 3, "justPutGo")]
    [InlineData("water", 0, "notRightTimePotGo")]
    [InlineData("water", 1, "waitForWaterGo")]
    [InlineData("water", 4, "justWaterGo")]
    [InlineData("fertilizer", 0, "notRightTimePotGo")]
    [InlineData("fertilizer", 1, "hasNotWaterGo")]
    [InlineData("fertilizer", 2, "waitForFertilizerGo")]
    [InlineData("fertilizer", 3, "justFertilizerGo")]
    [InlineData("cut", 0, "notRightTimePotGo")]
    [InlineData("cut", 1, "hasNotWaterGo")]
    [InlineData("cut", 2, "hasNotFertilizeGo")]
    [InlineData("cut", 3, "finallyFlowerGo")]
    [InlineData("cut", 4, "hasCutFlowerGo")]
    [InlineData("cut", 5, "")]
    public void FlowerPotShowsTheStageOfTheTimeAndState(string time, int state, string stage)
    {
        var pot = Make<LevelStateManager>("pot");
        var all = new List<GameObject>();
        // Each public field whose type name mentions GameObject gets its own inactive object named
        // after the field, set directly or as a one-element list. The names of the active objects
        // after the input then tell which stage showed.
        foreach (FieldInfo f in typeof(LevelStateManager).GetFields().Where(f => f.FieldType.ToString().Contains("GameObject")))
        {
            all.Add(Go(f.Name, null, null, false));
            f.SetValue(pot, f.FieldType == typeof(GameObject) ? all.Last() : new List<GameObject> { all.Last() });
        }
        Show(pot);
        Host.Frame();
        pot.timeState = TimeState.WaterTime;
        // The int is cast straight to the enum, so rows 0 to 5 name its values by position.
        pot.userOperateFlowerState = (UserOperateFlowerState)state;
        pot.inputState(time + "Time");
        // The expected names are the stage, if any, then {time}TimeGoList. For example, water with
        // state 4 gives justWaterGo and waterTimeGoList, while cut with state 5 gives only
        // cutTimeGoList.
        Assert.Equal(new[] { stage, time + "TimeGoList" }.Where(n => n != ""), all.Where(g => g.activeSelf).Select(g => g.name));
    }

    private static CardManager Cards(RANGE_GAME_TYPE type, params string[] order)
    {
        // The win object starts inactive so that a win shows as it turning on.
        var panel = Panel<CardManager>(Go("win", null, null, false));
        panel.rangeGameType = type;
        // Both fields get the same list object.
        panel.correctOrder = panel.totalCard = order.ToList();
        for (int i = 0; i < order.Length; i++)
        {
            // Frame i gets a unit box at (2i,0,0), so frames sit at x 0, 2, 4 and so on. Card i is
            // named order[i].
            panel.frameDadList.Add(Box(Go("frame", panel.gameObject), new Vector3(2 * i, 0, 0)).gameObject.AddComponent<FrameDad>());
            panel.cardPartList.Add(Add<CardDrag>(order[i], panel.gameObject).gameObject);
        }
        return panel;
    }

    [Fact]
    public void CardsInTheRightOrderGiveTheRewardAndWin()
    {
        Level(3).hasFindNovel.AddRange(new[] { "c1", "c2" });
        Prop("c2");
        Ui.addProp("c2");
        var panel = Cards(RANGE_GAME_TYPE.CARD_STORY_GAME, "c1", "c2");
        panel.isTriggerSuccess = true;
        var reward = panel.myUITriggerItem = Add<Item>("reward");
        Show(panel);
        Host.Frame();
        // Showing the panel is expected to take c2 out of the inventory.
        Assert.Empty(Ui.itemList);
        var cards = panel.GetComponentsInChildren<CardDrag>();
        var frames = panel.frameDadList.Select(f => f.transform.position).ToArray();
        // Trace with frames at x 0 and 2. The second card goes to frame 0 and the first to frame
        // 1, which fills both in the wrong order, so no finish.
        Drag(cards[1], frames[0]);
        Drag(cards[0], frames[1]);
        Assert.False(panel.isFinish);
        // The second card is dropped at (0,5,0), outside both boxes. The first then goes to frame
        // 0 and the second to frame 1, which matches correctOrder.
        Drag(cards[1], new Vector3(0, 5, 0));
        Drag(cards[0], frames[0]);
        Drag(cards[1], frames[1]);
        Host.Run(1.1f);
        Assert.True(panel == null);
        // The destroyed panel compares equal to null, yet the reference still reaches its fields,
        // so winGo can be read.
        Assert.True(panel.winGo.activeSelf);
        Assert.False(reward.gameObject.activeSelf);
        Assert.Single(Popups("VictoryPopup"));
        Assert.False(Me.playerFreeze);
    }

    [Theory]
    [InlineData(true, false, 3)]
    [InlineData(true, true, 3)]
    [InlineData(false, false, 15)]
    public void ShelfGameRunsItsMachineOrTheCar(bool machine, bool last, int level)
    {
        var audio = Audio();
        Level(level, null, 4);
        var trigger = Add<SuccessTrigger>("count", null, "successTrigger");
        trigger.gameObject.AddComponent<UIAchievementTrigger>().achiIndex = 4;
        // The car's fixed spot gets a box far off at (50,0,0), away from the card frames.
        Add<UserDriverTrigger>("car", null, "CarTrigger").carFixedGo = Box(Go("carAt"), new Vector3(50, 0, 0)).gameObject;
        var shelf = Go("shelf");
        var panel = Cards(RANGE_GAME_TYPE.SHELF_GAME, "c1");
        panel.changeGoStateList = new List<GameObject> { shelf };
        panel.isLastMachine = last;
        // Only machine rows get an animator to check for run and the mixMachine clip.
        var motor = machine ? Add<Animator>("machine") : null;
        panel.currentMachine = motor?.gameObject;
        Show(panel);
        Host.Frame();
        Drag(panel.GetComponentInChildren<CardDrag>(), panel.frameDadList[0].transform.position);
        // The drop is expected to hide the listed shelf at once, before the 1.1 seconds pass.
        Assert.False(shelf.activeSelf);
        Host.Run(1.1f);
        Assert.True(panel == null);
        Assert.Equal(machine, motor != null && motor.GetBool("run"));
        Assert.Equal(machine, Played(audio.efxSource).Contains("mixMachine"));
        Assert.Equal(last ? 1 : 0, trigger.currentCount);
        // The key Achievement_4 matches the trigger's achiIndex of 4, and it counts only on the
        // last machine.
        Assert.Equal(last ? 1 : 0, PlayerPrefs.GetInt("Achievement_4"));
        // Only the level 15 row, the car row, expects the player to walk.
        Assert.Equal(level == 15, Me.anim.GetBool("isWalk"));
    }

    [Fact]
    public void NovelCardsInOrderWinAndBackFinishesTheLevel()
    {
        Level(9);
        var novel = Make<NovelManager>("novel");
        // A size 2 box at (0,2,0) spans x -1 to 1 and y 1 to 3, and every novel card is dropped on
        // its centre.
        novel.grid = Box(Go("Grid", novel.gameObject), new Vector3(0, 2, 0), 2).gameObject;
        novel.winGo = Go("win", null, null, false);
        novel.backButton = Add<Button>("back", novel.gameObject);
        novel.correctOrder = novel.totalCard = new List<string> { "c1", "c2" };
        var parts = new List<Item>();
        foreach (string n in novel.correctOrder)
        {
            var card = Make<NovelDrag>(n, novel.gameObject);
            // grid and currentRootUI are private, so they are set by reflection before each card
            // wakes.
            foreach (string f in new[] { "grid", "currentRootUI" })
                typeof(NovelDrag).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(card, f == "grid" ? novel.grid : novel.gameObject);
            novel.cardPartList.Add(card.gameObject);
            parts.Add(Add<Item>(n));
            parts.Last().itemType = Item_type.NovelPart;
        }
        var book = Add<Item>("book");
        book.itemType = Item_type.NovelOpen;
        book.novelManager = novel;
        // Only the second part is held, so opening the book is expected to show just the second
        // card and freeze the player.
        parts[1].Hit();
        book.Hit();
        Host.Frame();
        Assert.Equal(new[] { false, true }, novel.cardPartList.Select(c => c.activeSelf));
        Assert.True(Me.playerFreeze);
        // Back is expected to hide the novel and unfreeze the player, with no VictoryPopup before
        // a win.
        novel.backButton.onClick.Invoke();
        Assert.False(novel.gameObject.activeSelf || Me.playerFreeze);
        parts[0].Hit();
        book.Hit();
        Host.Frame();
        var cards = novel.GetComponentsInChildren<NovelDrag>();
        var grid = novel.grid.transform.position;
        // Drops go c2, c1, then c2 again. winGo stays off after the first two and turns on after
        // the third, when the last two drops are c1 then c2.
        Drag(cards[1], grid);
        Drag(cards[0], grid);
        Assert.False(novel.winGo.activeSelf);
        Drag(cards[1], grid);
        Assert.True(novel.winGo.activeSelf);
        Assert.Empty(Popups("VictoryPopup"));
        // The VictoryPopup is expected only once back is pressed after the win.
        novel.backButton.onClick.Invoke();
        Assert.Single(Popups("VictoryPopup"));
    }
}
