using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
    [Fact]
    public void SuccessTriggerCountWinsTheLevel()
    {
        AudioManager audio = Audio();
        Board board = Level(5);
        SuccessTrigger trigger = Add<SuccessTrigger>("successTrigger", null, "successTrigger");
        Host.Frame();
        trigger.addCounter();
        trigger.addCounter();
        Host.Run(1.1f);
        Assert.Equal(6, PlayerPrefs.GetInt(Config.currentPlayMaxLevel));
        Assert.Single(Popups("VictoryPopup"));
        Assert.Contains("normalSuccessAudio", Played(audio.efxSource));
    }
}
