/*
 * Tests the in-level puzzle panels: binary switches, the two-sided chess swap, picture dials, code
 * keypads in several check modes, the dragon fight and six queens on a grid. Scene sets up audio
 * and a level, and Reward adds a hidden key item that a solved panel hands over. Got checks
 * whether the key reached the UI item list, so most wins are asserted as the panel being destroyed
 * plus Got. Open shows a panel and runs one frame so it can initialise before any button is
 * pressed; the clock is then run past each panel's delays.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DragonLevelStaffCategory;
using static PassWordCheckType;

public class PuzzleTests : GameTest
{
    /// <summary>
    /// Creates the audio manager and level 1 with the given achievement indexes, and returns the
    /// audio so tests can read played clips.
    /// </summary>
    static AudioManager Scene(params int[] achievements)
    {
        AudioManager audio = Audio();
        Level(1, null, achievements);
        return audio;
    }

    /// <summary>
    /// Adds the DragDropScene under the UI-tagged object and an inactive key GameObject typed as a
    /// GetItem item; the returned object is the reward passed to a panel.
    /// </summary>
    static GameObject Reward()
    {
        Make<DragDropScene>("key", GameObject.FindWithTag("UI"));
        GameObject key = Go("key", null, null, false);
        key.AddComponent<Item>().itemType = Item_type.GetItem;
        return key;
    }

    /// <summary>
    /// True once an item named key is in the GameUIView item list on the UI-tagged object.
    /// </summary>
    static bool Got() => GameObject.FindWithTag("UI").GetComponent<GameUIView>().itemList.Any(p => p.name == "key");

    static void Open(Component panel)
    {
        Show(panel);
        Host.Frame();
    }

    /// <summary>
    /// Creates count children named name0, name1 and so on under parent.
    /// </summary>
    static List<GameObject> Gos(string name, int count, GameObject parent) => Enumerable.Range(0, count).Select(i => Go(name + i, parent)).ToList();

    static void Press(Component button) => button.GetComponent<Button>().onClick.Invoke();

    [Fact]
    public void SwitchesSummingTo123CloseThePanelAndGiveTheReward()
    {
        AudioManager audio = Scene();
        var game = Panel<BinaryGameController>(Reward());
        game.ScoreText = Add<Text>("score", game.gameObject);
        game.isHit = true;
        game.switcherArray = Enumerable.Range(0, 8).Select(i =>
        {
            var s = Make<UIBinarySwitcher>("switch" + i, game.gameObject);
            s.gameObject.AddComponent<Button>();
            s.activeGo = Go("on", s.gameObject);
            s.deactiveGo = Go("off", s.gameObject);
            return Show(s);
        }).ToList();
        Open(game);
        // Switch 0 alone gives 128, so the eight switches weigh 128 down to 1.
        Press(game.switcherArray[0]);
        Assert.Equal("128", game.ScoreText.text);
        Press(game.switcherArray[0]);
        // Switch 0 is off again, and switches 1, 2, 3, 4, 6 and 7 add 64+32+16+8+2+1 = 123.
        foreach (int i in new[] { 1, 2, 3, 4, 6, 7 }) Press(game.switcherArray[i]);
        Assert.Equal("123", game.ScoreText.text);
        game.myClose();
        Host.Run(1.1f);
        // Unity's overloaded equality reports a destroyed object as null, so this checks that the
        // panel was destroyed and the key handed out.
        Assert.True(game == null && Got());
        Assert.Contains("passwordCorrect", Played(audio.efxSource));
    }

    static ChessGameController Chess()
    {
        var game = Panel<ChessGameController>(Reward());
        game.resetButton = Add<Button>("reset", game.gameObject);
        game.isHit = true;
        // Three blue pieces, a gap, then three green pieces; each character becomes one piece
        // type.
        game.myChessList = "BBB_GGG".Select((c, i) =>
        {
            var piece = Make<ChessBaby>("chess" + i, game.gameObject);
            piece.blueGo = Go("blue", piece.gameObject);
            piece.greenGo = Go("green", piece.gameObject);
            piece.myType = c == 'B' ? ChessType.BLUE : c == 'G' ? ChessType.GREEN : ChessType.NONE;
            return Show(piece);
        }).ToList();
        Open(game);
        return game;
    }

    /// <summary>
    /// Uses each piece's ChessType value as an index into "_BG", so the starting board reads
    /// BBB_GGG.
    /// </summary>
    static string Row(ChessGameController game) => string.Concat(game.myChessList.Select(p => "_BG"[(int)p.myType]));

    [Fact]
    public void SwappingTheTwoSidesSolvesTheChess()
    {
        AudioManager audio = Scene();
        ChessGameController game = Chess();
        // These fourteen moves plus the one below make the fifteen-move solution, and the
        // assertion expects one machine sound per move.
        foreach (int i in new[] { 2, 4, 5, 3, 1, 0, 2, 4, 6, 5, 3, 1, 2, 4 }) game.myChessList[i].onClick(i);
        game.myChessList[3].onClick(3);
        Assert.Equal("GGG_BBB", Row(game));
        Host.Run(2f);
        Assert.True(game == null && Got());
        Assert.Equal(15, Played(audio.uiSource).Count(c => c == "uiBtnMachineSound"));
    }

    /// <summary>
    /// Row one: the blue piece at 2 slides into the gap at 3. Row two: the green piece at 4 does.
    /// The click on 3 that follows leaves the board unchanged, because the piece now at 3 has no
    /// free square ahead.
    /// </summary>
    [Theory]
    [InlineData(2, "BB_BGGG")]
    [InlineData(4, "BBBG_GG")]
    public void APieceMovesOnlyForwardAndResetRestoresTheStart(int first, string after)
    {
        Scene();
        ChessGameController game = Chess();
        game.myChessList[first].onClick(first);
        game.myChessList[3].onClick(3);
        Assert.Equal(after, Row(game));
        Press(game.resetButton);
        Assert.Equal("BBB_GGG", Row(game));
        // Reset also restores each piece's visuals: blue shown at 2, not at 4.
        Assert.True(game.myChessList[2].blueGo.activeSelf && !game.myChessList[4].blueGo.activeSelf);
        // An unsolved board stays open past the win delay.
        Host.Run(2f);
        Assert.True(game.gameObject.activeSelf);
    }

    /// <summary>
    /// Builds count dials, each a Button that cycles through three pictures.
    /// </summary>
    static ClickChangeController Dials(int count)
    {
        var game = Panel<ClickChangeController>();
        game.myCuteButtonList = Enumerable.Range(0, count).Select(i =>
        {
            var dial = Make<OnlyShowOnePicManager>("dial" + i, game.gameObject);
            dial.gameObject.AddComponent<Button>();
            dial.changeGoList = Gos("pic", 3, dial.gameObject);
            return Show(dial);
        }).ToList();
        return game;
    }

    [Fact]
    public void DialsThatMatchThePasswordGiveTheReward()
    {
        Scene();
        ClickChangeController game = Dials(2);
        game.isDestroy = true;
        game.passwordGoPairList = new List<PassWordGoPair> { new PassWordGoPair { password = new List<int> { 1, 2 }, go = Reward() } };
        Open(game);
        var dials = game.myCuteButtonList;
        // Four presses on a three-picture dial wrap to index 1 (0, 1, 2, 0, 1), the password's
        // first digit.
        for (int n = 0; n < 4; n++) Press(dials[0]);
        // Dial 1 at 1 does not match the password 1,2 yet, so the panel stays.
        Press(dials[1]);
        Host.Run(1.1f);
        Assert.True(game.gameObject.activeSelf);
        Press(dials[1]);
        Assert.True(dials[1].changeGoList[2].activeSelf && !dials[1].changeGoList[1].activeSelf);
        // Once the password matches, a further press leaves the dial at 2.
        Press(dials[1]);
        Assert.Equal(2, dials[1].CurrentIndex);
        Host.Run(1.1f);
        Assert.True(game == null && Got());
    }

    [Fact]
    public void NoticeModeShowsTheWifesPartsAndCloseOnlyHides()
    {
        Scene();
        // The four dials map in order to the head, left hand, right hand and left leg pictures on
        // the wife.
        ClickChangeController game = Dials(4);
        game.talkFatherType = TalkFatherType.noticePassword;
        WifeBodyControl wife = Add<WifeBodyControl>("wife");
        wife.headGoList = Gos("head", 3, wife.gameObject);
        wife.leftHandGoList = Gos("leftHand", 3, wife.gameObject);
        wife.rightHandGoList = Gos("rightHand", 3, wife.gameObject);
        wife.leftLegGoList = Gos("leftLeg", 3, wife.gameObject);
        GameObject fangs = Go("fangs", wife.gameObject, null, false);
        wife.myPairList = new List<PassportGoPair> { new PassportGoPair { passport = "2010", pairGo = fangs } };
        game.wifeBodyControl = wife;
        Open(game);
        Press(game.myCuteButtonList[0]);
        Press(game.myCuteButtonList[0]);
        // The dials now read 2, 0, 1, 0; "2010" matches the pair, so the fangs appear.
        Press(game.myCuteButtonList[2]);
        Assert.True(wife.headGoList[2].activeSelf && !wife.headGoList[0].activeSelf);
        Assert.True(wife.rightHandGoList[1].activeSelf && wife.leftHandGoList[0].activeSelf && fangs.activeSelf);
        // Turning the leg dial makes the code 2011, so the fangs hide again while the player stays
        // frozen.
        Press(game.myCuteButtonList[3]);
        Assert.False(fangs.activeSelf);
        Assert.True(wife.leftLegGoList[1].activeSelf && game.player.playerFreeze);
        // Close hides the panel and unfreezes the player without destroying the panel.
        Press(game.closeBtn);
        Host.Frame();
        Assert.False(game.gameObject.activeSelf || game.player.playerFreeze);
    }

    /// <summary>
    /// Builds a keypad with the check mode, the code, one star per digit and an active lock object
    /// that is removed on success.
    /// </summary>
    static CodeKeyboard Keyboard(PassWordCheckType type, string code)
    {
        var pad = Panel<CodeKeyboard>();
        pad.passwordCheckType = type;
        pad.currentPassword = code;
        pad.starGoList = Gos("star", code.Length, pad.gameObject);
        pad.suceessGo = Go("lock");
        Open(pad);
        return pad;
    }

    /// <summary>
    /// Enters each digit with a frame between presses and returns how many stars are lit.
    /// </summary>
    static int Type(CodeKeyboard pad, string digits)
    {
        foreach (char c in digits)
        {
            pad.buttonClick(c - '0');
            Host.Frame();
        }
        return pad.starGoList.Count(s => s.activeSelf);
    }

    [Fact]
    public void EveryInputClearsAWrongDigitAndTheRightCodeClosesPastCloseButton()
    {
        AudioManager audio = Scene();
        CodeKeyboard pad = Keyboard(EveryInputCheck, "424");
        GameObject lockGo = pad.suceessGo;
        // EveryInputCheck checks each digit as it is typed: 4 and 2 light two stars, and the wrong
        // 5 clears them.
        Assert.Equal(2, Type(pad, "42"));
        Assert.Equal(0, Type(pad, "5"));
        Assert.Equal(3, Type(pad, "424"));
        // Pressing close after the right code does not cut the exit short: the pad is still open
        // with the player frozen at 0.5 seconds, and pad and lock are gone by 1.1.
        Press(pad.closeBtn);
        Host.Run(0.5f);
        Assert.True(pad.gameObject.activeSelf && pad.player.playerFreeze);
        Host.Run(0.6f);
        Assert.True(pad == null && lockGo == null);
        Assert.Single(Played(audio.efxSource), "passwordCorrect");
        Assert.Contains("uiBtnDigitalSound", Played(audio.uiSource));
    }

    [Fact]
    public void AKeptKeypadShownAgainAfterItsWinStaysOpen()
    {
        Scene();
        CodeKeyboard pad = Keyboard(EveryInputCheck, "424");
        // With isDestroyAfterFinish off, the solved pad is only hidden, and showing it again does
        // not close it a second time.
        pad.isDestroyAfterFinish = false;
        Type(pad, "424");
        Host.Run(1.1f);
        Assert.False(pad.gameObject.activeSelf);
        Open(pad);
        Host.Run(1.1f);
        Assert.True(pad.gameObject.activeSelf);
    }

    [Fact]
    public void AllInputGivesTheAchievementAndLightsTheFire()
    {
        Scene(7);
        CodeKeyboard pad = Keyboard(InputAllCheck, "424");
        pad.uiachiTrigger = pad.gameObject.AddComponent<UIAchievementTrigger>();
        pad.uiachiTrigger.achiIndex = 7;
        pad.isRegisterSomething = true;
        var fires = Add<ControlFireManager>("fires", null, "ControlFireManager");
        fires.redFireGo = Go("red", null, null, false);
        GameObject door = Go("door");
        pad.changeGoStateList.Add(door);
        // InputAllCheck judges the code only after all three digits; by the time the wrong 404 has
        // been entered, achievement 7 is already unlocked.
        Assert.Equal(0, Type(pad, "404"));
        Assert.Single(Popups("AchievementPopup"));
        Assert.Equal(1, PlayerPrefs.GetInt(Config.AchievementPrefix() + 7));
        Assert.Equal(0, Type(pad, "423"));
        Assert.False(fires.redFireGo.activeSelf);
        // The right code lights the red fire, counts one fire and turns the door in
        // changeGoStateList from active to inactive.
        Type(pad, "424");
        Assert.True(fires.redFireGo.activeSelf && fires.fireNum == 1 && !door.activeSelf);
        Host.Run(0.2f);
        Assert.True(pad == null);
    }

    [Fact]
    public void MultiStateCodeSetsThePotsTimeAndWalksToTheMachine()
    {
        Scene();
        LevelStateManager pot = Make<LevelStateManager>("pot", null, "LevelSateManager");
        // Fills every public GameObject and List<GameObject> field of the pot with a child named
        // after the field, so each object a state change touches exists.
        foreach (var f in typeof(LevelStateManager).GetFields())
            if (f.FieldType == typeof(GameObject)) f.SetValue(pot, Go(f.Name, pot.gameObject));
            else if (f.FieldType == typeof(List<GameObject>)) f.SetValue(pot, new List<GameObject> { Go(f.Name, pot.gameObject) });
        Show(pot);
        CodeKeyboard pad = Keyboard(InputAllCheckMultiState, "0000");
        // In multi-state mode a typed code is looked up in this list, where 0600 selects
        // waterTime.
        pad.passwordStatePairList = new List<PasswordStatePair> { new PasswordStatePair { password = "0600", stateString = "waterTime" } };
        pad.triggerGo = Box(Go("timeMachine"), new Vector3(3, 0, 0)).gameObject;
        // 0601 has no entry, so the stars clear.
        Assert.Equal(0, Type(pad, "0601"));
        Type(pad, "0600");
        Assert.Equal(TimeState.WaterTime, pot.timeState);
        Assert.True(pot.notRightTimePotGo.activeSelf && !pot.emptyPotGo.activeSelf);
        Assert.True(pot.waterTimeGoList[0].activeSelf && !pot.seedTimeGoList[0].activeSelf);
        // After a second the pad hides and the player stands at the time machine's x of 3,
        // operating it.
        Host.Run(1f);
        Assert.False(pad.gameObject.activeSelf);
        Assert.Equal(3, pad.player.transform.position.x, 1);
        Assert.True(pad.player.anim.GetBool("operateTimeMachine"));
    }

    /// <summary>
    /// Builds the dragon panel: a strike button, a LineManager with a Slider, five blood and three
    /// attack images, an animated dragon, a machine hand with a collider, and one staff child per
    /// category, named after it.
    /// </summary>
    static DragonAttackUIControl Dragon(GameObject reward, params DragonLevelStaffCategory[] staffs)
    {
        var game = Panel<DragonAttackUIControl>(reward);
        game.clickBtn = Add<Button>("strike", game.gameObject);
        game.line = Make<LineManager>("line", game.gameObject);
        Show(game.line).gameObject.AddComponent<Slider>();
        game.bloodList = Gos("blood", 5, game.gameObject);
        game.attackList = Gos("attack", 3, game.gameObject);
        game.dragon = Go("dragon", game.gameObject);
        game.dragon.AddComponent<Animator>();
        game.machineHandGo = Go("hand", game.gameObject);
        game.machineHandGo.AddComponent<BoxCollider2D>();
        foreach (var c in staffs) Show(Make<DrogonStaffControl>(c.ToString(), game.gameObject)).category = c;
        Open(game);
        return game;
    }

    /// <summary>
    /// Simulates the machine hand touching a staff by sending OnTriggerEnter2D, with the hand's
    /// collider, to the child named after the category.
    /// </summary>
    static void Hit(DragonAttackUIControl game, DragonLevelStaffCategory staff) =>
        game.transform.Find(staff.ToString()).gameObject.SendMessage("OnTriggerEnter2D", game.machineHandGo.GetComponent<Collider2D>());

    [Fact]
    public void TheDragonIsBeatenAtMaxAttack()
    {
        Scene();
        var game = Dragon(Reward(), Sword);
        Press(game.clickBtn);
        Press(game.clickBtn);
        // Two strikes stop the line and cost one blood, leaving four of five shown.
        Assert.True(game.line.isStop);
        Assert.Equal(4, game.bloodList.Count(b => b.activeSelf));
        // The line restarts after about two seconds.
        Host.Run(2.1f);
        Assert.False(game.line.isStop);
        // Three sword hits fill all three attack images, which beats the dragon.
        for (int n = 0; n < 3; n++) Hit(game, Sword);
        Assert.True(game.attackList.All(a => a.activeSelf));
        Host.Run(1.1f);
        Assert.True(game == null && Got());
    }

    [Fact]
    public void TheRoundIsLostAtNoBloodAndAShieldHealsOnlyUpToMax()
    {
        Scene();
        var game = Dragon(null, Shield, Dead);
        Press(game.clickBtn);
        // Two shield hits leave blood at 5, the maximum, and not above it.
        Hit(game, Shield);
        Hit(game, Shield);
        Assert.Equal(5, game.currentBlood);
        var dragon = game.dragon.GetComponent<Animator>();
        // Four Dead hits do not make the dragon breathe fire; the fifth does, ending the round.
        for (int n = 0; n < 4; n++) Hit(game, Dead);
        Assert.False(dragon.GetBool("fire"));
        Hit(game, Dead);
        Assert.True(dragon.GetBool("fire"));
        // A lost round hides the panel but keeps it alive so it can be shown again.
        Host.Run(0.6f);
        Assert.False(game.gameObject.activeSelf);
        Assert.False(game == null);
        Show(game);
        // Shown again, the panel survives four strikes with pauses and closes after the fifth.
        for (int n = 0; n < 4; n++) { Press(game.clickBtn); Host.Run(2.1f); }
        Assert.True(game.gameObject.activeSelf);
        Press(game.clickBtn);
        Host.Run(0.6f);
        Assert.False(game.gameObject.activeSelf);
    }

    /// <summary>
    /// Each row gives every queen's column by row. 135024 places queens at
    /// (0,1),(1,3),(2,5),(3,0),(4,2),(5,4) with no shared column or diagonal; 012345 and 543210 put
    /// all six on one diagonal.
    /// </summary>
    [Theory]
    [InlineData("135024", true)]
    [InlineData("012345", false)]
    [InlineData("543210", false)]
    public void SixQueensThatAttackNoneStartTheMachine(string columns, bool solved)
    {
        AudioManager audio = Scene();
        var game = Panel<EightQueen>();
        game.myFrameDadList = new List<FrameDad>();
        game.gridGo = Go("grid", game.gameObject);
        // Cell i sits at column i % 6 and row i / 6, two units apart, with y growing downward.
        for (int i = 0; i < 36; i++)
        {
            FrameDad cell = Add<FrameDad>("cell" + i, game.gridGo);
            cell.gameObject.AddComponent<Image>();
            Box(cell.gameObject, new Vector3(i % 6 * 2, -(i / 6) * 2));
        }
        game.currentMachine = Go("machine");
        Animator machine = game.currentMachine.AddComponent<Animator>();
        var queens = Enumerable.Range(0, 6).Select(i => Add<CardDrag>("queen" + i, game.gameObject)).ToList();
        Open(game);
        // Drops queen r on the cell at row r and at the column read from the string.
        for (int r = 0; r < 6; r++) Drag(queens[r], new Vector3((columns[r] - '0') * 2, -r * 2));
        Host.Run(2.1f);
        Assert.Equal(solved, game == null);
        Assert.Equal(solved, machine.GetBool("run"));
        Assert.Equal(solved, Played(audio.efxSource).Contains("mixMachine"));
    }
}
