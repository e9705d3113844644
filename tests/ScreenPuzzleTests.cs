/*
 * Tests screen puzzles inside levels: finding items in a picture, three stop-the-slider digits,
 * the wifi signal game, rotating controls with optional memory rewards, and the info popup. Line
 * builds a LineManager whose Slider runs up to 10. The tests set slider values directly before
 * pressing the panel's button, so each result depends on where the value sits rather than on
 * timing. Wins are checked by the reward becoming active and the panel being destroyed once the
 * clock passes the panel's delays.
 */
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenPuzzleTests : GameTest
{
    /// <summary>
    /// Creates a LineManager with a Slider capped at 10 and a target RectTransform, and shows it
    /// before use.
    /// </summary>
    static LineManager Line(GameObject parent)
    {
        LineManager line = Make<LineManager>("line", parent);
        line.mySlider = line.gameObject.AddComponent<Slider>();
        line.mySlider.maxValue = 10;
        line.currentTargetImage = new GameObject("target", typeof(RectTransform)).transform as RectTransform;
        return Show(line);
    }

    [Fact]
    public void FindingEveryThingClosesThePanelAndRunsTheMachine()
    {
        AudioManager audio = Audio();
        Level(3);
        FindStaffInPic find = Panel<FindStaffInPic>();
        find.currentMachine = Add<Animator>("machine").gameObject;
        GameObject door = Go("door", null, null, false);
        find.changeGoStateList.Add(door);
        // Adds two findable staff buttons, each with an Image child, and two black slots at x 2
        // and 3 where found items are shown.
        for (int i = 0; i < 2; i++)
        {
            Button staff = Add<Button>("staff" + i, find.gameObject);
            Add<Image>("Image", staff.gameObject);
            find.staffList.Add(staff);
            Image slot = Add<Image>("slot" + i, find.gameObject);
            slot.transform.position = new Vector3(i + 2, 1, 0);
            slot.color = Color.black;
            find.showItemsList.Add(slot.gameObject);
        }
        Show(find);
        Host.Frame();
        find.staffList[0].onClick.Invoke();
        // One found item of two plays nothing.
        Host.Run(0.5f);
        Assert.Empty(Played(audio.efxSource));
        // Finding the second item completes the set.
        find.staffList[1].onClick.Invoke();
        Host.Frame();
        find.staffList[0].onClick.Invoke();
        Host.Run(1.75f);
        // The found staff has moved onto its slot, which has turned from black to white.
        Assert.Equal(new Vector3(3, 1, 0), find.staffList[1].transform.position);
        Assert.Equal(Color.white, find.showItemsList[1].GetComponent<Image>().color);
        Assert.Equal(new[] { "passwordCorrect", "mixMachine" }, Played(audio.efxSource));
        // The sounds play first; the machine starts running only in the 0.5 seconds that follow,
        // when the panel is destroyed and the door shown.
        Assert.False(find.currentMachine.GetComponent<Animator>().GetBool("run"));
        Host.Run(0.5f);
        Assert.True(find == null);
        Assert.True(door.activeSelf);
        Assert.True(find.currentMachine.GetComponent<Animator>().GetBool("run"));
    }

    /// <summary>
    /// Stops the three sliders in turn, setting each value and then pressing the single stop button
    /// once per slider.
    /// </summary>
    static void Stop(Level17Manager game, params float[] values)
    {
        for (int i = 0; i < 3; i++)
        {
            game.myCuteLineList[i].mySlider.value = values[i];
            game.clickButton.onClick.Invoke();
        }
    }

    [Fact]
    public void SlidersStoppedAtSixSixSixWinAfterAResetOfAWrongTry()
    {
        AudioManager audio = Audio();
        Level(17);
        GameObject reward = Go("reward", null, null, false);
        Level17Manager game = Panel<Level17Manager>(reward);
        game.clickButton = Add<Button>("click", game.gameObject);
        game.resetButton = Add<Button>("reset", game.gameObject);
        game.baiText = Add<Text>("bai", game.gameObject);
        game.shiText = Add<Text>("shi", game.gameObject);
        game.geText = Add<Text>("ge", game.gameObject);
        for (int i = 0; i < 3; i++) game.myCuteLineList.Add(Line(game.gameObject));
        Show(game);
        Host.Frame();
        // Values are truncated, so 6.5, 6.9 and 5.5 give 665, which is wrong.
        Stop(game, 6.5f, 6.9f, 5.5f);
        Host.Run(1.1f);
        Assert.Equal("665", game.baiText.text + game.shiText.text + game.geText.text);
        // A wrong try leaves the sliders where they stopped and plays nothing.
        Assert.Equal(5.5f, game.myCuteLineList[2].mySlider.value);
        Assert.Empty(Played(audio.efxSource));
        // The next press clears the digits to 000 instead of stopping a slider.
        game.clickButton.onClick.Invoke();
        Assert.Equal("000", game.baiText.text + game.shiText.text + game.geText.text);
        Stop(game, 1.5f, 2.5f, 3.5f);
        Assert.Equal("123", game.baiText.text + game.shiText.text + game.geText.text);
        // Reset clears the digits and, a frame later, moves the third slider off 5.5.
        game.resetButton.onClick.Invoke();
        Assert.Equal("000", game.baiText.text + game.shiText.text + game.geText.text);
        Host.Frame();
        Assert.NotEqual(5.5f, game.myCuteLineList[2].mySlider.value);
        // Three values of 6.5 give 666, the right code, which plays passwordCorrect once; the
        // reward shows and the panel is destroyed within 1.05 seconds.
        Stop(game, 6.5f, 6.5f, 6.5f);
        Assert.Equal(new[] { "passwordCorrect" }, Played(audio.efxSource));
        Host.Run(1.05f);
        Assert.True(reward.activeSelf);
        Assert.True(game == null);
    }

    /// <summary>
    /// Builds the wifi panel with achievement trigger 20, a test button, a line in
    /// ChangeSpeedAndRange mode and six signal images, then runs a frame.
    /// </summary>
    static LostConnectWifiControl Wifi(GameObject reward = null)
    {
        LostConnectWifiControl wifi = Panel<LostConnectWifiControl>(reward);
        wifi.gameObject.AddComponent<UIAchievementTrigger>().achiIndex = 20;
        wifi.clickSliderBtn = Add<Button>("test", wifi.gameObject);
        wifi.myCuteLine = Line(wifi.gameObject);
        wifi.myCuteLine.lineCategory = LineCategory.ChangeSpeedAndRange;
        for (int i = 0; i < 6; i++) wifi.wifiImgList.Add(Go("wifi" + i, wifi.gameObject));
        Show(wifi);
        Host.Frame();
        return wifi;
    }

    static void Tap(LostConnectWifiControl wifi, bool inWindow, int times = 1)
    {
        LineManager line = wifi.myCuteLine;
        for (int i = 0; i < times; i++)
        {
            // In the window the slider is set to (minValue + maxValue) * 5, the midpoint of the
            // line's range times the slider maximum of 10; otherwise it is set to 0.
            line.mySlider.value = inWindow ? (line.minValue + line.maxValue) * 5 : 0;
            wifi.clickSliderBtn.onClick.Invoke();
        }
    }

    /// <summary>
    /// Index of the first active signal image, or -1 if none is active.
    /// </summary>
    static int Shown(LostConnectWifiControl wifi) => wifi.wifiImgList.FindIndex(x => x.activeSelf);

    [Fact]
    public void FiveSignalsInTheWindowWinTheWifi()
    {
        Level(8);
        GameObject reward = Go("reward", null, null, false);
        LostConnectWifiControl wifi = Wifi(reward);
        Assert.Equal(0, Shown(wifi));
        // Each hit raises the signal by one, from 0 to 4; the fifth hit reaches 5 and wins after
        // half a second.
        Tap(wifi, true, 4);
        Assert.Equal(4, Shown(wifi));
        Assert.False(reward.activeSelf);
        Tap(wifi, true);
        Assert.Equal(5, Shown(wifi));
        Host.Run(0.55f);
        Assert.True(reward.activeSelf);
        Assert.True(wifi == null);
    }

    [Fact]
    public void MissesLoseASignalAndEveryNinthTapUnlocksTheAchievement()
    {
        Level(8, null, 20);
        LostConnectWifiControl wifi = Wifi();
        // Two hits then a miss leave the signal at 1, and five more misses leave it at 0.
        Tap(wifi, true, 2);
        Tap(wifi, false);
        Assert.Equal(1, Shown(wifi));
        Tap(wifi, false, 5);
        Assert.Equal(0, Shown(wifi));
        Assert.Empty(Popups("AchievementPopup"));
        // This is the ninth tap, which unlocks achievement 20.
        Tap(wifi, false);
        Assert.Single(Popups("AchievementPopup"));
        Assert.Equal(1, PlayerPrefs.GetInt(Config.AchievementPrefix() + 20));
        // forgets the unlock, so the next trigger shows a second popup
        PlayerPrefs.DeleteAll();
        // Eight more taps, up to the seventeenth overall, add nothing; the eighteenth raises the
        // second popup.
        Tap(wifi, false, 8);
        Assert.Single(Popups("AchievementPopup"));
        Tap(wifi, false);
        Assert.Equal(2, Popups("AchievementPopup").Count);
    }

    /// <summary>
    /// Builds the rotate panel with target quarter-turn counts and a matching list of zero current
    /// counts.
    /// </summary>
    static OperateSceneStaffController Operate(GameObject reward, params int[] targets)
    {
        OperateSceneStaffController op = Panel<OperateSceneStaffController>(reward);
        op.rotateNumList = targets.ToList();
        op.currentRotateNumList = targets.Select(x => 0).ToList();
        return op;
    }

    /// <summary>
    /// Each row names the memory category and the expected is_Collect_Memory_1 to 3 flags; NONE
    /// sets none of them.
    /// </summary>
    [Theory]
    [InlineData(HiddenInfoCategory.COLLECT_MEMORY_1, "100")]
    [InlineData(HiddenInfoCategory.COLLECT_MEMORY_2, "010")]
    [InlineData(HiddenInfoCategory.COLLECT_MEMORY_3, "001")]
    [InlineData(HiddenInfoCategory.NONE, "000")]
    public void MatchingQuarterTurnsShowTheRewardAndKeepTheMemory(HiddenInfoCategory memory, string flags)
    {
        AudioManager audio = Audio();
        Level(4);
        GameObject reward = Go("reward", null, null, false);
        OperateSceneStaffController op = Operate(reward, 1, 2);
        Button[] buttons = { Add<Button>("b0", op.gameObject), Add<Button>("b1", op.gameObject) };
        op.myControllerButtonList.AddRange(buttons);
        op.myCubeList.Add(Go("cube", op.gameObject).transform);
        op.isHiddenInfo = true;
        op.hiddenInfoCategory = memory;
        op.targetAudio = new AudioClip("turn");
        Show(op);
        Host.Frame();
        // The targets are one quarter turn for button 0 and two for button 1.
        buttons[0].onClick.Invoke();
        buttons[1].onClick.Invoke();
        // A press while button 1 is still turning is ignored, so it reaches only 90 degrees.
        buttons[1].onClick.Invoke();
        Host.Run(0.35f);
        Assert.Equal(90f, buttons[1].transform.localEulerAngles.z);
        // This press completes button 1's second quarter turn, to 180 degrees.
        buttons[1].onClick.Invoke();
        Host.Run(1f);
        Assert.Equal(90f, op.myCubeList[0].localEulerAngles.z);
        Assert.Equal(180f, buttons[1].transform.localEulerAngles.z);
        Assert.Equal("turn", Played(audio.efxSource)[0]);
        // The reward waits for the solved delay.
        Assert.False(reward.activeSelf);
        Host.Run(2f);
        Assert.True(reward.activeSelf);
        Assert.True(op == null);
        // Reads the three memory flags as one string of digits.
        Assert.Equal(flags, string.Concat(Enumerable.Range(1, 3).Select(i => PlayerPrefs.GetInt("is_Collect_Memory_" + i))));
    }

    [Fact]
    public void TapTapButtonsTakeOverAndTurnsStopOnceSolved()
    {
        Level(4);
        GameObject reward = Go("reward", null, null, false);
        OperateSceneStaffController op = Operate(reward, 2);
        op.originalPanel = Go("original", op.gameObject);
        op.taptapPanel = Go("taptap", op.gameObject);
        Button normal = Add<Button>("normal", op.originalPanel);
        Button tap = Add<Button>("tap", op.taptapPanel);
        op.myControllerButtonList.Add(normal);
        op.specialMyTapTapButtonList.Add(tap);
        op.isTapTapDifferent = true;
        Show(op);
        Host.Frame();
        // With isTapTapDifferent, the tap-tap panel replaces the original one.
        Assert.False(op.originalPanel.activeSelf);
        Assert.True(op.taptapPanel.activeSelf);
        // Only the tap-tap button turns; after two quarter turns its target is met, so the third
        // press leaves it at 180.
        for (int i = 0; i < 3; i++)
        {
            normal.onClick.Invoke();
            tap.onClick.Invoke();
            Host.Run(0.35f);
        }
        Assert.Equal(0f, normal.transform.localEulerAngles.z);
        Assert.Equal(180f, tap.transform.localEulerAngles.z);
        Host.Run(2f);
        Assert.True(reward.activeSelf);
    }

    /// <summary>
    /// Builds an info popup whose description text carries a Localize component.
    /// </summary>
    static ShowInfoPopup Info()
    {
        ShowInfoPopup info = Panel<ShowInfoPopup>();
        // the popup's OK button is its close button
        info.okBtn = info.closeBtn;
        info.descText = Add<Text>("desc", info.gameObject);
        info.myLoc = info.descText.gameObject.AddComponent<Localize>();
        Show(info);
        Host.Frame();
        return info;
    }

    [Fact]
    public void OkClosesTheInfoPopupSilentlyAndFreesThePlayer()
    {
        AudioManager audio = Audio();
        PlayerMovement player = Player();
        Host.Frame();
        ShowInfoPopup info = Info();
        // Init shows the text and freezes the player, and the popup stays until OK is pressed.
        info.Init("note");
        Assert.Equal("note", info.descText.text);
        Assert.True(player.playerFreeze);
        Host.Run(2f);
        Assert.True(info.gameObject.activeSelf);
        // OK closes the popup within 0.05 seconds, without an effect sound, and unfreezes the
        // player.
        info.okBtn.onClick.Invoke();
        Host.Run(0.05f);
        Assert.True(info == null);
        Assert.False(player.playerFreeze);
        Assert.Empty(Played(audio.efxSource));
    }

    [Fact]
    public void IAmBackPopupHidesOkFreesThePlayerAndClosesByItself()
    {
        PlayerMovement player = Player();
        Host.Frame();
        ShowInfoPopup info = Info();
        // The second argument selects the variant tested here: OK hidden, the player left free,
        // and the popup removing itself between 1.4 and 1.6 seconds.
        info.Init("back", true);
        Assert.False(info.okBtn.gameObject.activeSelf);
        Assert.False(player.playerFreeze);
        Host.Run(1.4f);
        Assert.True(info.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.True(info == null);
    }
}
