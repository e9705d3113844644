/*
 * Exercises the audio and music managers, the pause panel, language switching and a few small UI
 * components by driving a scripted host through frames and simulated time. The Music, Pause and
 * Languages helpers build these components with their inspector fields wired; Pause and Languages
 * also advance one frame before returning. Tests then invoke buttons, send engine messages or call
 * methods directly. They advance time with Host.Run and assert on the clip names each audio source
 * recorded, object activity, PlayerPrefs, the active scene and console output. Run lengths are
 * chosen to fall on either side of the delays the tests expect.
 */
using System;
using System.IO;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SettingsAndSoundTests : GameTest
{
    private static BGManager Music()
    {
        BGManager bg = Make<BGManager>("BGManager");
        // The clip name "music" is the single play that AudioAndMusicStayAcrossScenes expects from
        // the music source.
        bg.gameObject.AddComponent<AudioSource>().clip = new AudioClip("music");
        return Show(bg);
    }

    private static SettingControl Pause()
    {
        SettingControl panel = Make<SettingControl>("Pause");
        GameObject p = panel.gameObject;
        panel.goOnBtn = Add<Button>("goOn", p);
        panel.restartBtn = Add<Button>("restart", p);
        panel.homeBtn = Add<Button>("home", p);
        panel.musicBtn = Add<Button>("music", p);
        panel.bgBtn = Add<Button>("bg", p);
        panel.hasSound = Go("hasSound", p);
        panel.noSound = Go("noSound", p);
        Show(panel);
        // This frame lets the panel's start-up logic run, so a test can check hasSound and noSound
        // right after the panel is built.
        Host.Frame();
        return panel;
    }

    private static ChangelanguageController Languages()
    {
        var source = Add<LanguageSource>("Source");
        source.AddLanguage("English");
        source.AddLanguage("Chinese");
        source.AddTerm("hello", "Hello", "你好");
        ChangelanguageController control = Make<ChangelanguageController>("Languages");
        control.changeLangBtn = Add<Button>("langBtn", control.gameObject);
        control.languagePanel = Go("languagePanel", control.gameObject);
        // Entries are created in the order English, then Chinese, so activeIndexGo(1) in the
        // chosen-language test selects Chinese.
        control.allLangList = new[] { "English", "Chinese" }.Select(l => Add<SetLanguage>(l, control.languagePanel)).ToList();
        // Each entry's language string is copied from its object name, which ties the entry to the
        // matching language added to the source above.
        control.allLangList.ForEach(l => l._Language = l.name);
        Show(control);
        Host.Frame();
        return control;
    }

    [Fact]
    public void AudioAndMusicStayAcrossScenesAndLaterCopiesDestroyThemselves()
    {
        AudioManager audio = Audio();
        BGManager bg = Music();
        AudioManager audioCopy = null;
        BGManager bgCopy = null;
        // The copies are built only when Home loads; after one frame they are expected to be
        // destroyed while the first instances remain the singletons.
        Host.RegisterScene("Home", () => { audioCopy = Audio(); bgCopy = Music(); });
        SceneManager.LoadScene("Home");
        Host.Frame();
        Assert.Same(audio, AudioManager.instance);
        Assert.Same(bg, BGManager.instance);
        // Unity's overloaded == reports destroyed objects as null, which is how the copies'
        // self-destruction is detected.
        Assert.True(audioCopy == null && bgCopy == null);
        Assert.True(bg.myAudio.isPlaying && bg.myAudio.loop);
        Assert.Equal(new[] { "music" }, Played(bg.myAudio));
    }

    [Fact]
    public void GuardsKeepASoundFromRepeatingUntilTheirDelayPasses()
    {
        AudioManager audio = Audio();
        audio.Success();
        audio.Success();
        audio.PlayGuitar(1);
        audio.PlayGuitar(6);
        audio.OperateFrigeraAudio(true);
        audio.OperateFrigeraAudio(false);
        // At 0s only the first call of each pair plays: one success, string1 and openFrigre. At
        // 0.6s string6 plays but success is still blocked. At 1.3s both success and closeFrigre
        // play, so the success guard lies between 0.6s and 1.3s.
        Host.Run(0.6f);
        audio.PlayGuitar(6);
        audio.Success();
        Host.Run(0.7f);
        audio.Success();
        audio.OperateFrigeraAudio(false);
        Assert.Equal(new[] { "success", "success" }, Played(audio.uiSource));
        Assert.Equal(new[] { "string1", "openFrigre", "string6", "closeFrigre" }, Played(audio.efxSource));
    }

    [Fact]
    public void CatPlaysOnceWhileGuardedAndCanPickEveryClip()
    {
        AudioManager audio = Audio();
        for (int i = 0; i < 20; i++)
        {
            audio.TouchCat();
            audio.TouchCat();
            // Each loop expects the second touch to be blocked and 1.22s to be enough to clear the
            // guard, giving exactly 20 plays over 20 loops.
            Host.Run(1.22f);
        }
        Assert.Equal(20, audio.efxSource.played.Count);
        // Twenty picks are expected to cover all three cat clips.
        Assert.Equal(new[] { "cat1", "cat2", "cat3" }, Played(audio.efxSource).Distinct().OrderBy(n => n));
    }

    [Fact]
    public void ClickSoundLoopsForItsDelayThenStopsUnderOneShots()
    {
        AudioManager audio = Audio();
        audio.PlayClickSound(1f);
        // The second call is expected to be ignored, since LEVEL_123 is recorded only once below.
        audio.PlayClickSound(1f);
        Host.Run(0.9f);
        Assert.True(audio.efxSource.isPlaying && audio.efxSource.loop);
        // OpenDoor is expected to play without replacing the looping clip, which stays LEVEL_123.
        audio.OpenDoor();
        Assert.Equal("LEVEL_123", audio.efxSource.clip.name);
        // At 1.1s, past the 1s delay, the looping click sound is expected to have stopped and
        // stopped looping.
        Host.Run(0.2f);
        Assert.False(audio.efxSource.isPlaying || audio.efxSource.loop);
        Assert.Equal(new[] { "LEVEL_123", "openDoor" }, Played(audio.efxSource));
    }

    [Fact]
    public void MuteSilencesNewSoundsButClickSoundStillHoldsItsGuard()
    {
        AudioManager audio = Audio();
        audio.isMute = true;
        audio.Success();
        audio.PlayCutSceneAudio(CS_AUDIO_TYPE.LEVEL_6);
        // While muted nothing is recorded, yet this click still sets its 0.5s guard. The unmuted
        // call just after it is therefore ignored too, and only the call after 0.6s plays.
        audio.PlayClickSound(0.5f);
        audio.isMute = false;
        audio.PlayClickSound(0.5f);
        Assert.Empty(audio.efxSource.played);
        Assert.Empty(audio.uiSource.played);
        Host.Run(0.6f);
        audio.PlayClickSound(0.5f);
        Assert.Equal(new[] { "LEVEL_123" }, Played(audio.efxSource));
    }

    [Fact]
    public void CutSceneTypesPlayTheirClipsAndAnUnassignedOneNothing()
    {
        AudioManager audio = Audio();
        // Clearing LEVEL_9 checks that a type whose clip is unassigned plays nothing while every
        // other type still plays in enum order.
        audio.LEVEL_9 = null;
        foreach (CS_AUDIO_TYPE type in Enum.GetValues<CS_AUDIO_TYPE>())
            audio.PlayCutSceneAudio(type);
        Assert.Equal(new[] { "LEVEL_6", "LEVEL_10_1", "LEVEL_10_2", "LEVEL_11", "LEVEL_12_1", "LEVEL_12_2", "LEVEL_18",
            "LEVEL_123", "LEVEL_11_2", "LEVEL_16_1", "LEVEL_16_2" }, Played(audio.efxSource));
    }

    [Fact]
    public void AudioTriggerPlaysOnceAndOnlyOnceAManagerExists()
    {
        AudioTrigger trigger = Add<AudioTrigger>("trigger");
        trigger.triggerAudio = new AudioClip("creak");
        BoxCollider2D player = Add<BoxCollider2D>("Player");
        // This first message comes before any AudioManager exists and is expected to play nothing.
        // The second plays, and the third, 1.3s later, is still ignored.
        trigger.gameObject.SendMessage("OnTriggerEnter2D", player);
        AudioManager audio = Audio();
        trigger.gameObject.SendMessage("OnTriggerEnter2D", player);
        Host.Run(1.3f);
        trigger.gameObject.SendMessage("OnTriggerEnter2D", player);
        Assert.Equal(new[] { "creak" }, Played(audio.efxSource));
    }

    [Fact]
    public void SoundButtonMutesEffectsAndMusicTogetherAndKeepsTheSavedChoice()
    {
        AudioManager audio = Audio();
        // As in a scene entered before any BGManager was made.
        BGManager.instance = null;
        SettingControl noMusic = Pause();
        // With no music manager, pressing the sound button is expected to leave effects unmuted
        // and noSound hidden.
        noMusic.musicBtn.onClick.Invoke();
        Assert.False(audio.isMute || noMusic.noSound.activeSelf);
        BGManager bg = Music();
        // After the music source is muted, the next panel's start frame is expected to show both
        // effects and music as muted.
        bg.myAudio.mute = true;
        SettingControl panel = Pause();
        Assert.True(audio.isMute && bg.isMute && audio.efxSource.mute && bg.myAudio.mute && panel.noSound.activeSelf);
        Assert.False(panel.hasSound.activeSelf);
        panel.musicBtn.onClick.Invoke();
        Assert.False(audio.isMute || bg.isMute || audio.efxSource.mute || bg.myAudio.mute || panel.noSound.activeSelf);
        Assert.True(panel.hasSound.activeSelf);
        panel.musicBtn.onClick.Invoke();
        // After the second toggle mutes again, a success sound is expected to record nothing.
        audio.Success();
        Assert.True(bg.myAudio.mute && bg.isMute && audio.uiSource.played.Count == 0);
    }

    [Theory]
    [InlineData("restart", "Main")]
    [InlineData("home", "Home")]
    [InlineData("goOn", "")]
    public void PauseButtonsRestoreTimeAndLeaveThePanel(string button, string scene)
    {
        Host.RegisterScene("Main", () => { });
        Host.RegisterScene("Home", () => { });
        Audio();
        Music();
        SettingControl panel = Pause();
        Time.timeScale = 0;
        // Time is frozen first so each button can be checked for restoring timeScale to 1. goOn is
        // expected to load no scene, leaving the active scene name empty.
        panel.transform.Find(button).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        // Loading a scene may destroy the panel, so a destroyed panel counts as having left it.
        Assert.True(panel == null || !panel.gameObject.activeSelf);
    }

    [Fact]
    public void LanguagePanelTogglesAndClosesAMomentLater()
    {
        ChangelanguageController control = Languages();
        Assert.False(control.languagePanel.activeSelf);
        control.changeLangBtn.onClick.Invoke();
        Assert.True(control.languagePanel.activeSelf);
        control.changeLangBtn.onClick.Invoke();
        Assert.False(control.languagePanel.activeSelf);
        control.changeLangBtn.onClick.Invoke();
        // closeLanguage is expected to hide the panel after a delay between 0.1s and 0.16s, as the
        // two runs below show.
        control.closeLanguage();
        Host.Run(0.1f);
        Assert.True(control.languagePanel.activeSelf);
        Host.Run(0.06f);
        Assert.False(control.languagePanel.activeSelf);
    }

    [Fact]
    public void ChosenLanguageTranslatesTextsShowsOnlyItsEntryAndIsRecorded()
    {
        ChangelanguageController control = Languages();
        Text text = Add<Text>("title");
        text.gameObject.AddComponent<Localize>().Term = "hello";
        // Index 1 is Chinese, so the Localize text becomes the Chinese term for "hello", only the
        // second entry stays active, and PlayerPrefs records 1.
        control.activeIndexGo(1);
        control.userChooseLanguage();
        Assert.Equal("你好", text.text);
        Assert.Equal(new[] { false, true }, control.allLangList.Select(l => l.gameObject.activeSelf));
        Assert.Equal(1, PlayerPrefs.GetInt("userChooseLanguage"));
    }

    [Fact]
    public void StartHidesChildrenAndShowsOnlyTheListed()
    {
        ControlActiveInChildren control = Make<ControlActiveInChildren>("room");
        GameObject shown = Go("shown", control.gameObject), hidden = Go("hidden", control.gameObject);
        GameObject outside = Go("outside", active: false);
        // A listed object outside the component's children is expected to be activated too. The
        // unlisted child and the popup under LevelPopupFather are expected to end up hidden.
        control.readyToActiveGoList.AddRange(new[] { shown, outside });
        LevelPopupFather popups = Add<LevelPopupFather>("popups");
        GameObject popup = Go("popup", popups.gameObject);
        Show(control);
        Host.Frame();
        Assert.True(shown.activeSelf && outside.activeSelf);
        Assert.False(hidden.activeSelf || popup.activeSelf);
    }

    [Fact]
    public void BrTagsBecomeNewLinesEvenInTextSetLater()
    {
        Text text = Add<Text>("info");
        text.text = "a<br>b";
        text.gameObject.AddComponent<TmpChangeNewLine>();
        Host.Frame();
        Assert.Equal("a\nb", text.text);
        // Text set after the first frame is converted on the next frame as well, so the
        // replacement happens per frame, not once.
        text.text = "c<br>d";
        Host.Frame();
        Assert.Equal("c\nd", text.text);
    }

    [Fact]
    public void DrawLineRedrawsAxesAndRaysOnAnArcEachFrame()
    {
        var console = Console.Out;
        var output = new StringWriter();
        // Console.Out is swapped to capture the DrawLine output and put back before the
        // assertions.
        Console.SetOut(output);
        Add<TestDrawLine>("draw");
        Host.Frame();
        Host.Frame();
        Console.SetOut(console);
        string[] lines = output.ToString().Split('\n').Where(l => l.StartsWith("DrawLine")).ToArray();
        // Two frames giving 30 lines means 15 draws per frame.
        Assert.Equal(30, lines.Length);
        Assert.Contains(lines, l => l.EndsWith("0.00) -> (0.00, 1.41, 0.00) RGBA(1.000, 0.922, 0.016, 1.000)"));
    }

    [Fact]
    public void AnalyticsHearPauseResumeAndQuitAfterASceneChange()
    {
        UmengManager umeng = Add<UmengManager>("UmengManager");
        Host.RegisterScene("Main", () => { });
        SceneManager.LoadScene("Main");
        // After the scene change the component still receives these messages, and the analytics
        // calls are expected in this order.
        umeng.gameObject.SendMessage("OnApplicationPause", true);
        umeng.gameObject.SendMessage("OnApplicationPause", false);
        umeng.gameObject.SendMessage("OnApplicationQuit");
        Assert.Equal(new[] { "onPause", "onResume", "onKillProcess" }, Umeng.Analytics.calls);
    }
}
