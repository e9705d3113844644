/*
 * Drives player walking and clicking, item pickup, doors between rooms, mirror and lighting
 * levels, and counters that lead to victories, failures or achievements, on level setups from the
 * shared test base. Helpers turn world points into screen clicks through the main camera. World
 * builds an Enviroment with five rooms whose walls and camera limits widen by one per room index,
 * and door targets at distinct x positions, so each assertion can tell which room and door were
 * used. Tests click or send trigger messages, advance time with Host.Run, and then check
 * positions, animator bools, popups and recorded clip names.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : GameTest
{
    private static Vector3 V(float x, float y) => new Vector3(x, y, 0);

    private static Vector3 At(float x, float y) => Camera.main.WorldToScreenPoint(V(x, y));

    private static List<GameObject> L(params GameObject[] gos) => new List<GameObject>(gos);

    private static PlayerMovement Walker() => GameObject.FindWithTag("Player").GetComponent<PlayerMovement>();

    /// <summary>
    /// Room i gets walls at -10-i and 20+i and camera limits at -5-i and 8+i. For example, Room(4)
    /// gives a right wall of 24 and a camera right limit of 12, which
    /// LevelStartsInTheInspectorsRoom checks.
    /// </summary>
    private static EnvSetup Room(int i) => new EnvSetup
    {
        player_left_wall = -10 - i, player_right_wall = 20 + i, camera_left = -5 - i, camera_right = 8 + i,
    };

    /// <summary>A level's rooms, starting in the given one with the player past every right wall.</summary>
    private static Enviroment World(int level, Env_Current room = Env_Current.Living_Room)
    {
        Level(level);
        var env = Make<Enviroment>("env");
        env.envCurrent = room;
        env.playerGo = GameObject.FindWithTag("Player");
        env.playerGo.AddComponent<BoxCollider2D>();
        // x = 30 is past every right wall, the largest being 24, so start-up placement must move
        // the player into the room.
        env.playerGo.transform.position = V(30, -3);
        // The light starts off so Level16DimsTheRoomAndLightsThePlayer can tell whether the level
        // turns it on.
        Walker().userLight.gameObject.SetActive(false);
        env.camera = Camera.main.gameObject.AddComponent<SmoothCamera2D>();
        env.camera.player = env.playerGo;
        env.mainLight = Add<Light>("light");
        env.livingEnv = Room(0);
        env.kitchenEnv = Room(1);
        env.corridorEnv = Room(2);
        env.bathRoomEnv = Room(3);
        env.sleepRoomEnv = Room(4);
        // Door targets sit at x = 1 through 8 in Door_Type order. The door test expects the door
        // with enum value n to place the player at x = n + 1, so the two orders must match.
        env.kitchenRoomInitPosition = V(1, -3);
        env.kitchenDoor = V(2, -3);
        env.livingRoomEnterCollidorPos = V(3, -3);
        env.collidorEnterLivingRoomDoor = V(4, -3);
        env.collidorEnterBathRoomPos = V(5, -3);
        env.bathRoomEnterCollidorPos = V(6, -3);
        env.collidorEntersleepRoomPos = V(7, -3);
        env.sleepRoomEnterCollidorPos = V(8, -3);
        Show(env);
        Host.Frame();
        return env;
    }

    private static Door Door(Enviroment env, Door_Type type)
    {
        var door = Add<Door>("door");
        door.doorType = type;
        door.env = env;
        return door;
    }

    /// <summary>The engine's message when the object's collider walks into the door.</summary>
    private static void Enter(Door door, GameObject walker) =>
        door.gameObject.SendMessage("OnTriggerEnter2D", walker.GetComponent<Collider2D>());

    [Fact]
    public void ClickedItemIsWalkedToAndGot()
    {
        Level(3);
        var player = Walker();
        player.anim.Play("walk");
        var ui = GameObject.FindWithTag("UI").GetComponent<GameUIView>();
        var prop = Go("key", ui.gameObject, null, false).AddComponent<DragDropScene>();
        var key = Add<Item>("key");
        key.triggerPlayerCategory = TriggerPlayerOperateCategory.PICK_UP;
        Box(key.gameObject, V(6, -3));
        // The key lies at x 6, but after 0.5s the player is expected to have squatted and stopped
        // between x 3.5 and 4. The key is picked up after another 0.5s.
        Host.Click(At(6, -3));
        Host.Run(0.5f);
        Assert.True(player.anim.GetBool("getItemSquat"));
        Assert.InRange(player.transform.position.x, 3.5f, 4f);
        Host.Run(0.5f);
        Assert.False(key.gameObject.activeSelf);
        Assert.Contains(prop, ui.itemList);
    }

    [Fact]
    public void WalkStaysInTheBandAndTheWallsAndIgnoresTheRightEdge()
    {
        Level(3);
        var player = Walker();
        player.anim.Play("walk");
        // A click at 88% of the screen width is expected to be ignored, leaving the player at the
        // origin.
        Host.Click(V(Camera.main.pixelWidth * 0.88f, 300));
        Host.Run(1);
        Assert.Equal(V(0, 0), player.transform.position);
        // A target at y 4 is expected to be pulled down to about y -2, the bottom of the band.
        Host.Click(At(2, 4));
        Host.Run(1);
        Assert.Equal(-2, player.transform.position.y, 0.3);
        player.rightWall = 3.5f;
        // With the right wall at 3.5, the player is expected to stop between x 2.5 and 2.7, about
        // one unit short of it.
        Host.Click(At(6, -2));
        Host.Run(1);
        Assert.InRange(player.transform.position.x, 2.5f, 2.7f);
    }

    [Theory]
    [InlineData(TriggerPlayerOperateCategory.CATCH, "getItem")]
    [InlineData(TriggerPlayerOperateCategory.LOOK_UP, "getItemUp")]
    [InlineData(TriggerPlayerOperateCategory.NONE, null)]
    public void ArrivalPlaysTheCategoryAnimationAndOperatesTheItem(TriggerPlayerOperateCategory category, string trigger)
    {
        Level(3);
        var player = Walker();
        GameObject panel = Go("panel", null, null, false);
        var item = Add<Item>("box");
        item.itemType = Item_type.ShowNextGo;
        item.triggerPlayerCategory = category;
        item.changeGoList = L(panel);
        Box(item.gameObject, V(1, -2));
        Host.Click(At(1, -2));
        // The panel is shown for every category, but only the category's own trigger bool is set.
        // NONE sets none of them.
        Host.Run(0.6f);
        Assert.True(panel.activeSelf);
        foreach (string t in new[] { "getItem", "getItemSquat", "getItemUp" })
            Assert.Equal(t == trigger, player.anim.GetBool(t));
    }

    [Fact]
    public void FridgeOpensThenClosesOnEachOperation()
    {
        var audio = Audio();
        Level(3);
        var fridge = Make<EnvOperation>("fridge");
        fridge.envOperateType = ENV_Operation_TYPE.REFRIGERATOR;
        GameObject closed = fridge.initStateGo = Go("closed", fridge.gameObject, null, false);
        GameObject open = fridge.finialStateGo = Go("open", fridge.gameObject);
        Box(fridge.gameObject, V(1, -2));
        Show(fridge);
        Host.Click(At(1, -2));
        // Each 1.5s run outlasts the fridge sound guard, so both the open and the close sounds are
        // recorded.
        Host.Run(1.5f);
        Assert.True(open.activeSelf && !closed.activeSelf);
        Host.Click(At(1, -2));
        Host.Run(1.5f);
        Assert.True(closed.activeSelf && !open.activeSelf);
        Assert.Equal(new[] { "openFrigre", "closeFrigre" }, Played(audio.efxSource));
    }

    [Fact]
    public void PlaneMovesAlongXOnlyAndNotPastAWall()
    {
        Add<Camera>("Main Camera", null, "MainCamera");
        var plane = Add<PlaneMovement>("Plane");
        plane.gameObject.AddComponent<Animator>().Play("walk");
        plane.leftWall = -5;
        Host.Frame();
        Host.Click(At(-3, -2));
        // One frame is expected to move the plane straight to x -3 while y stays 0, and to face it
        // left with a scale of -1. The next frame is expected to show a speed of 0.
        Host.Frame();
        Assert.Equal(V(-3, 0), plane.transform.position);
        Assert.Equal(-1, plane.transform.localScale.x);
        Host.Frame();
        Assert.Equal(0, plane.GetComponent<Animator>().GetFloat("PlayerSpeed"));
        // x -8 lies past the left wall at -5, so the plane is expected to stay at -3.
        Host.Click(At(-8, 0));
        Host.Frame();
        Assert.Equal(-3, plane.transform.position.x);
    }

    [Theory]
    [InlineData(Door_Type.Living_Enter_Kitchen, 1)]
    [InlineData(Door_Type.Kitchen_Enter_Living, 0)]
    [InlineData(Door_Type.Living_Enter_Corridor, 2)]
    [InlineData(Door_Type.Corridor_Enter_Living, 0)]
    [InlineData(Door_Type.Corridor_Enter_BathRoom, 3)]
    [InlineData(Door_Type.BathRoom_Enter_Corridor, 2)]
    [InlineData(Door_Type.Corridor_Enter_SleepRoom, 4)]
    [InlineData(Door_Type.SleepRoom_Enter_Corridor, 2)]
    public void EachDoorPutsThePlayerInItsRoomWithThatRoomsLimits(Door_Type door, int room)
    {
        var audio = Audio();
        var env = World(3);
        var player = Walker();
        Enter(Door(env, door), env.playerGo);
        // Each room's limits come from Room(room): for example, the kitchen (1) gives a left wall
        // of -11 and a camera left limit of -6.
        Assert.Equal(new Vector3((int)door + 1, -3, 0), player.transform.position);
        Assert.Equal(-10 - room, player.leftWall);
        Assert.Equal(-5 - room, env.camera.leftRestriction);
        Assert.Equal(new[] { "openDoor" }, Played(audio.efxSource));
        Assert.True(player.playerFreeze && player.anim.GetBool("getItem"));
        // The player is frozen while the getItem animation plays and is expected to be released
        // within 0.5s.
        Host.Run(0.5f);
        Assert.False(player.playerFreeze);
    }

    [Fact]
    public void LevelStartsInTheInspectorsRoomAndTheCameraFollowsWithinItsLimits()
    {
        var env = World(3, Env_Current.Sleep_Room);
        Assert.Equal(24, Walker().rightWall);
        // Sleep_Room is Room(4), so the right wall is 24. The camera starts at 12, its right
        // limit, because the player starts at x 30.
        Assert.Equal(12, env.camera.transform.position.x);
        env.playerGo.transform.position = V(5, -3);
        Host.Frame();
        Assert.Equal(5, env.camera.transform.position.x);
        env.playerGo.transform.position = V(20, -3);
        Host.Frame();
        // When the player jumps to 20, the test expects the camera to remain at 5.
        Assert.Equal(5, env.camera.transform.position.x);
    }

    [Theory]
    [InlineData(15, true)]
    [InlineData(3, false)]
    public void MirrorFlipsTheWorldAndBackWithABabyOnlyInLevel15(int level, bool baby)
    {
        GameObject normal = Go("normal"), mirrored = Go("mirrored", null, null, false);
        var control = Add<MirrorLevelControl>("state", null, "LevelSateManager");
        control.normalGoList = L(normal);
        control.mirrorGoList = L(mirrored);
        var env = World(level);
        var player = Walker();
        Door mirror = Door(env, Door_Type.Enter_Mirror);
        // A non-player collider entering the mirror is expected to leave the world unflipped.
        Enter(mirror, Box(Go("cat"), V(0, 0)).gameObject);
        Assert.Equal(1, env.transform.localScale.x);
        Enter(mirror, env.playerGo);
        Assert.Equal(-1, env.transform.localScale.x);
        Assert.Equal(-1, GameObject.FindWithTag("Board").transform.localScale.x);
        Assert.True(mirrored.activeSelf && !normal.activeSelf);
        Assert.Equal(baby, player.anim.GetBool("isBaby"));
        // Only level 15 makes the player a baby, with the speed reduced from 10 to 10 / 1.5.
        Assert.Equal(baby ? 10 / 1.5f : 10, player.speed, 3);
        Assert.Single(Popups("enterMirrorPopup"));
        Enter(Door(env, Door_Type.Living_Enter_Kitchen), env.playerGo);
        // In the mirrored world the kitchen door target at x 1 becomes -1. The left wall becomes
        // -21, the negated right wall 20+1 of Room(1), and the camera left limit becomes -9, the
        // negated 8+1.
        Assert.Equal(-1, player.transform.position.x);
        Assert.Equal(-21, player.leftWall);
        Assert.Equal(-9, env.camera.leftRestriction);
        // After 1.6s the mirror popup is expected to have closed.
        Host.Run(1.6f);
        Assert.Empty(Popups("enterMirrorPopup"));
        Enter(mirror, env.playerGo);
        Assert.Equal(1, env.transform.localScale.x);
        Assert.True(normal.activeSelf && !mirrored.activeSelf);
        Assert.False(player.anim.GetBool("isBaby"));
    }

    [Theory]
    [InlineData(16, 0.3f, true)]
    [InlineData(3, 1f, false)]
    public void Level16DimsTheRoomAndLightsThePlayer(int level, float intensity, bool lit)
    {
        var env = World(level);
        Assert.Equal(intensity, env.mainLight.intensity);
        Assert.Equal(lit, Walker().userLight.gameObject.activeSelf);
    }

    [Fact]
    public void DeadWifeShowsAtTheCountWithoutWinningAndTheThirdGivesTheAchievement()
    {
        Level(7, null, 12);
        GameObject wife = Go("wife", null, null, false);
        var trigger = Add<SuccessTriggerShowDeadWife>("trigger");
        trigger.gameObject.AddComponent<UIAchievementTrigger>().achiIndex = 12;
        trigger.readyChangeGoList = L(wife);
        Host.Frame();
        trigger.addCounter();
        trigger.addCounter();
        // Two counts show the wife after about a second without any victory or achievement. The
        // third count gives achievement 12.
        Host.Run(1.1f);
        Assert.True(wife.activeSelf);
        Assert.Empty(Popups("VictoryPopup"));
        Assert.Empty(Popups("AchievementPopup"));
        trigger.addCounter();
        Assert.Single(Popups("AchievementPopup"));
    }

    [Fact]
    public void EveryCastleColliderLeftThreeTimesGivesTheAchievement()
    {
        Level(9, null, 20);
        var visit = Add<VisitCasultTrigger>("visit");
        visit.gameObject.AddComponent<UIAchievementTrigger>().achiIndex = 20;
        var a = Add<CasultCColliderTrigger>("a", visit.gameObject);
        var b = Add<CasultCColliderTrigger>("b", visit.gameObject);
        Host.Frame();
        var other = Box(Go("walker"), V(0, 0));
        // Three exits are expected to destroy collider a, while b with only two exits keeps the
        // achievement back. The achievement comes only once every collider has three exits.
        for (int i = 0; i < 3; i++) a.gameObject.SendMessage("OnTriggerExit2D", other);
        for (int i = 0; i < 2; i++) b.gameObject.SendMessage("OnTriggerExit2D", other);
        Host.Frame();
        Assert.True(a == null);
        Assert.Empty(Popups("AchievementPopup"));
        b.gameObject.SendMessage("OnTriggerExit2D", other);
        Assert.Single(Popups("AchievementPopup"));
    }

    [Fact]
    public void ThirdFireTogglesTheFinalScreenOnce()
    {
        var fires = Add<ControlFireManager>("fires");
        fires.redFireGo = Go("red", null, null, false);
        fires.blueFireGo = Go("blue", null, null, false);
        fires.yellowFireGo = Go("yellow", null, null, false);
        GameObject shown = Go("shown"), hidden = Go("hidden", null, null, false);
        fires.finallyGoList = L(shown, hidden);
        fires.registerFire(FireCategory.RED);
        fires.registerFire(FireCategory.YELLOW);
        Assert.True(shown.activeSelf);
        // The third registration switches the final objects even though RED repeats. A later BLUE
        // only lights its fire and does not switch them back.
        fires.registerFire(FireCategory.RED);
        Assert.True(fires.redFireGo.activeSelf && fires.yellowFireGo.activeSelf && hidden.activeSelf && !shown.activeSelf);
        fires.registerFire(FireCategory.BLUE);
        Assert.True(fires.blueFireGo.activeSelf && hidden.activeSelf && !shown.activeSelf);
    }

    [Fact]
    public void CountDownRunsOutIntoOneFailureAndAchievement9()
    {
        var audio = Audio();
        Level(4, null, 9);
        var timer = Make<CountDownControl>("timer");
        timer.totalTime = 1;
        timer.myTimerText = Add<Text>("text");
        Show(timer);
        // A 1s timer run for 1.5s is expected to end at "0.00" with exactly one fail popup, one
        // achievement and one fail sound.
        Host.Run(1.5f);
        Assert.Equal("0.00", timer.myTimerText.text);
        Assert.Single(Popups("FailPopup"));
        Assert.Single(Popups("AchievementPopup"));
        Assert.Single(Played(audio.efxSource), "normalFailAudio");
    }

    [Fact]
    public void ShelfSolvedInLevel15StartsTheCarRide()
    {
        var audio = Audio();
        Level(15);
        var player = Walker();
        player.transform.position = V(0, -3);
        GameObject car = Go("car"), grandpa = Go("grandpa", null, null, false);
        car.transform.position = V(3, -3);
        var ride = Add<UserDriverTrigger>("ride", null, "CarTrigger");
        ride.carFixedGo = car;
        ride.carDestinationGo = Go("goal");
        ride.carDestinationGo.transform.position = V(20, -3);
        ride.finallyChangeGoList = L(grandpa);
        ride.carAudioClip = new AudioClip("carClip");
        var shelf = Panel<CardManager>();
        shelf.rangeGameType = RANGE_GAME_TYPE.SHELF_GAME;
        shelf.correctOrder = new List<string> { "card" };
        shelf.frameDadList = new List<FrameDad> { Add<FrameDad>("frame", shelf.gameObject) };
        Add<CardDrag>("card", shelf.frameDadList[0].gameObject);
        Show(shelf);
        Host.Frame();
        // With a single card whose order matches, the check is expected to succeed and, in level
        // 15, start the car ride. After 3s the player is in the car and frozen.
        shelf.checkResult();
        Host.Run(3);
        Assert.True(player.anim.GetBool("inCar") && player.playerFreeze);
        // About 7.5s in, the player is expected to have reached the goal at x 20, left the car and
        // been released. The car is hidden, grandpa is shown and the car clip has played.
        Host.Run(4.5f);
        Assert.Equal(20, player.transform.position.x, 2);
        Assert.False(player.anim.GetBool("inCar") || player.playerFreeze || car.activeSelf);
        Assert.True(grandpa.activeSelf);
        Assert.Contains("carClip", Played(audio.efxSource));
    }
}
