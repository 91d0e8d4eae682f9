/*
 * Plays the title scene, named Cover, through scripted steps and checks the results: Game loads
 * scenes, runs commands (click, wait, key, scene) and reports which objects are shown, and Host
 * plays frames and records output lines and whether the game quit. PlayerPrefs values are set in a
 * callback passed to Game.Load or set directly before a scene command, and some later steps in a
 * test rely on values set by earlier ones.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
    [Fact]
    public void EveryScenePlaysAFrame()
    {
        // Each scene must load under its own name and have at least one root object after one
        // frame.
        foreach (var scene in new[] { "Cover", "Help", "Loading", "Garage", "ingame" })
        {
            Game.Load(scene);
            Host.Frame();
            Assert.Equal(scene, Application.loadedLevelName);
            Assert.NotEmpty(Host.Roots);
        }
    }

    [Fact]
    public void FreeModeIsLockedUntilTheStarsReachTheDataNumber()
    {
        // The unlock point lies between 9 and 10 stars: at 9 the lock image shows, and at 10 the
        // normal image replaces it.
        Game.Load("Cover", () => PlayerPrefs.SetInt("StarNumber", 9));
        Assert.True(Game.Shown("Cover"));
        Assert.True(Game.Shown("LockFreemodeImage"));
        Assert.False(Game.Shown("nomalFreemodeImage"));
        Game.Load("Cover", () => PlayerPrefs.SetInt("StarNumber", 10));
        Assert.False(Game.Shown("LockFreemodeImage"));
        Assert.True(Game.Shown("nomalFreemodeImage"));
    }

    [Fact]
    public void SettingButtonTogglesThePanelAndCloseAlwaysCloses()
    {
        Game.Load("Cover");
        // OnSetting toggles, so a second click hides the panel; the 0.5 s wait lets the transition
        // finish before checking.
        Game.Run("click Title OnSetting", "wait 0.5");
        Assert.True(Game.Shown("Setting"));
        Game.Run("click Title OnSetting", "wait 0.5");
        Assert.False(Game.Shown("Setting"));
        // Closing a panel that is already closed must not stop the next OnSetting from opening it.
        Game.Run("click Title OnCloseSetting", "click Title OnSetting", "wait 0.5");
        Assert.True(Game.Shown("Setting"));
        Game.Run("click Title OnCloseSetting", "wait 0.5");
        Assert.False(Game.Shown("Setting"));
    }

    [Fact]
    public void SoundAndMusicTogglesSetTheVolumes()
    {
        Game.Load("Cover");
        // Sound sets the mixer volume and music sets the music volume separately, true giving 1
        // and false giving 0.
        Game.Run("click Title OnSound false", "click Title OnMusic true");
        Assert.Equal(0, PersistentAudioSettings.MixerVolume);
        Assert.Equal(1, PersistentAudioSettings.MusicVolume);
        Game.Run("click Title OnSound true", "click Title OnMusic false");
        Assert.Equal(1, PersistentAudioSettings.MixerVolume);
        Assert.Equal(0, PersistentAudioSettings.MusicVolume);
    }

    [Fact]
    public void HelpOpensAfterItsChangeAndBackReturnsToTheTitle()
    {
        Game.Load("Cover");
        // The switch to Help is delayed: Cover is still loaded after 1.5 s, and Help is loaded
        // after 2.1 s in total.
        Game.Run("click Title OnHelp", "wait 1.5");
        Assert.Equal("Cover", Application.loadedLevelName);
        Game.Run("wait 0.6");
        Assert.Equal("Help", Application.loadedLevelName);
        Assert.True(Game.Shown("Help"));
        Game.Run("click HelpCtrl OnBack", "wait 2.1");
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    [Fact]
    public void ProModeAndUnlockedFreeModeLoadTheGarageThroughLoading()
    {
        Game.Load("Cover");
        Game.Run("click Title OnProMode");
        Assert.Equal("Loading", Application.loadedLevelName);
        Game.Run("wait 1.2");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("IsFreeMode"));

        // With 10 stars, free mode is unlocked for the next Cover load, and entering it sets both
        // flags to 1. Going back to Cover resets only IsFreeMode.
        PlayerPrefs.SetInt("StarNumber", 10);
        Game.Run("scene Cover", "click Title OnFreeMode", "wait 1.2");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("IsFreeMode"));
        Assert.Equal(1, PlayerPrefs.GetInt("HaveEnteredFreeMode"));
        Game.Run("scene Cover");
        Assert.Equal(0, PlayerPrefs.GetInt("IsFreeMode"));
    }

    [Fact]
    public void LockedFreeModeShowsItsPanelAndLoadsNothing()
    {
        Game.Load("Cover");
        Game.Run("click Title OnFreeMode", "wait 2");
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.True(Game.Shown("FreeModePanel"));
        Game.Run("click Title HideFreePanel", "wait 0.5");
        Assert.False(Game.Shown("FreeModePanel"));
    }

    [Fact]
    public void EscapeOpensTheExitPromptWhoseButtonsWork()
    {
        Game.Load("Cover");
        // Pressing Escape twice still leaves exactly one exit prompt.
        Game.Run("key Escape", "key Escape");
        Assert.Single(Object.FindObjectsOfType<ExitGame>());
        Game.Run("click ExitGame No");
        Assert.False(Game.Shown("ExitGame"));
        // ShowMoreGame logs a line and closes the prompt, and Yes sets Host.Quit.
        Game.Run("key Escape", "click ExitGame ShowMoreGame");
        Assert.Contains("[more games] shown", Host.Lines);
        Assert.False(Game.Shown("ExitGame"));
        Game.Run("key Escape", "click ExitGame Yes");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void FreeModeTipShowsStarsAndRetypesItsHint()
    {
        Game.Load("Cover", () => PlayerPrefs.SetInt("StarNumber", 3));
        // 3 stars show as 3/10 and fill 0.3 of the bar, which is the stars divided by 10.
        Assert.Equal("3/10", Game.Get<Text>("StarInfo").text);
        Assert.Equal(0.3f, Game.Get<Image>("StarFill").fillAmount, 3);
        Assert.False(Game.Shown("FreeModeTip"));
        Game.Run("click FreeModeShowTip Onclick");
        Assert.True(Game.Shown("FreeModeTip"));
        // The hint types itself out: "Wi" right after the click, and "Win " 0.2 s later.
        Assert.Equal("Wi", Game.Get<Text>("TipText").text);
        Game.Run("wait 0.2");
        Assert.Equal("Win ", Game.Get<Text>("TipText").text);
        Game.Load("Cover", () => PlayerPrefs.SetInt("StarNumber", 10));
        Assert.False(Game.Shown("FreeModeShowTip"));
    }
}
