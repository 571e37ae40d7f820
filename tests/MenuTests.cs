/*
 * Drives the menu (scene 0), the control choice (1), the modes screen (2) and the two loading
 * screens (3 and 4) through clicks, presses and frames. The checks cover which scene is loaded,
 * PlayerPrefs, volume, time scale, spoken lines and drawn buttons.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void StartAppliesStoredSettingsAndBothPlayButtonsOpenControls()
    {
        // A stored 1 for music and for sound means off, so the music object starts inactive and
        // volume is 0.
        File.WriteAllLines(prefs, new[] { "music=1", "sound=1" });
        Start();
        // The time scale is left slowed, and loading scene 0 again must restore it to 1.
        Time.timeScale = 0.01f;
        Load(0);
        Assert.False(Find("musicobject").activeSelf);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, Time.timeScale);
        Run("click 500 180");
        Assert.Equal(1, Loaded);
        Run("click 300 350");
        Assert.Equal(0, Loaded);
        Run("click 900 500");
        Assert.Equal(1, Loaded);
    }

    [Fact]
    public void SettingsAreStoredAppliedAndSurviveANewStart()
    {
        Start();
        // These clicks open the settings and switch off music and then sound; the button drawn
        // with style 45 then reflects the new state.
        Run("click 500 270", "click 450 330", "click 700 330");
        Assert.False(Find("musicobject").activeSelf);
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("button style 45 at (370, 300, 200x72)", Engine.drawn);
        Run("click 100 560");
        Assert.Contains("button style 10 at (400, 150, 230x66)", Engine.drawn);
        // Host.Start rereads the prefs file, so the settings survive only if the menu called
        // PlayerPrefs.Save.
        Host.Start(prefs);
        Assert.False(Find("musicobject").activeSelf);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void LinksOpenAndExitQuitsOnYesOnly()
    {
        Start();
        // These are four link buttons, then the exit dialog opened and dismissed, which brings
        // back the main menu's button in style 10.
        Run("click 160 20", "click 40 20", "click 100 20", "click 500 360", "click 650 520");
        Assert.Contains("button style 10 at (400, 150, 230x66)", Engine.drawn);
        // The dialog is reopened, and the click at (380, 460) must not quit; only (350, 520) does.
        Run("click 500 360", "click 380 460");
        Assert.False(Engine.quit);
        Run("click 350 520");
        Assert.True(Engine.quit);
        Assert.Equal(new[]
        {
            "url: https://play.google.com/store/apps/developer?id=Example+Studio",
            "url: https://www.facebook.com/examplestudio",
            "url: https://twitter.com/examplestudio",
            "url: https://itunes.apple.com/pk/developer/example-studio/id0000000000",
            "quit",
            "log: yes button pressed",
        }, said.Skip(1));
    }

    [Fact]
    public void PickingASchemeSetsItsFlagAloneStoresItAndReachesTheSettings()
    {
        Start(1);
        // The scheme flags are static, so they survive scene loads; here two are set by hand to
        // show that picking steering clears them.
        controlls.Tilt = controlls.arrows = true;
        Run("click 600 260");
        Assert.Equal((false, true, false), (controlls.Tilt, controlls.steering, controlls.arrows));
        Assert.Equal(2, PlayerPrefs.GetInt("Controls"));
        Assert.Equal(2, Loaded);
        Run("click 350 350");
        Assert.Equal(1, Loaded);
        // After returning to scene 1, one frame turns the stored 2 into the steering-wheel
        // setting, with accelerometer steering off.
        Host.Frame();
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.False(RCC_Settings.Instance.useAccelerometerForSteering);
    }

    [Fact]
    public void PressingTheActiveSchemeClearsOnlyItsFlagAndKeepsTheStoredNumber()
    {
        Start(1);
        controlls.arrows = true;
        // The frame after arrows is set stores 3. Pressing the arrows button again clears the flag
        // but keeps the 3, and no scene load follows.
        Host.Frame();
        Run("click 480 260");
        Host.Frame();
        Assert.Equal((false, false, false), (controlls.Tilt, controlls.steering, controlls.arrows));
        Assert.Equal(3, PlayerPrefs.GetInt("Controls"));
        Assert.Equal(1, Loaded);
    }

    [Theory]
    [InlineData("btn1", 3)]
    [InlineData("btn2", 4)]
    [InlineData("btn3", 5)]
    public void ModeButtonsLoadTheirScenes(string button, int scene)
    {
        Start(2);
        // Press calls the named public method on the modes script: btn1, btn2 and btn3 load scenes
        // 3, 4 and 5.
        Run($"press modes {button}");
        Assert.Equal(scene, Loaded);
    }

    [Theory]
    [InlineData(3, "day")]
    [InlineData(4, "Rainy")]
    public void LoadingBarFollowsTheBackgroundLoad(int screen, string level)
    {
        Start(screen);
        var bar = Script<Image>("loadImg");
        var fills = new List<float>();
        // The stub's end of frame raises the load's progress by 0.3 a frame up to 0.9 and loads
        // the scene on the frame after. The load therefore finishes well inside the 10-frame cap,
        // with the bar rising at each step.
        for (int i = 0; i < 10 && Loaded == screen; i++)
        {
            fills.Add(bar.fillAmount);
            Host.Frame();
        }
        Assert.Equal(level, Engine.loadedScene.name);
        Assert.Equal(0, fills[0]);
        Assert.True(fills.Count > 2 && fills.Zip(fills.Skip(1)).All(p => p.First < p.Second));
    }

    [Fact]
    public void SoundPanelAppliesStoredValuesAndToggles()
    {
        // These keys are "Music" and "Sound", capitalised, which are not the menu's "music" and
        // "sound". A 1 in each shows both off markers and mutes the volume.
        File.WriteAllLines(prefs, new[] { "Music=1", "Sound=1" });
        Start(2);
        Assert.True(Find("musicOff").activeSelf);
        Assert.True(Find("SoundOff").activeSelf);
        Assert.Equal(0, AudioListener.volume);
        Run("press sound Music", "press sound sounds");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("Music"), PlayerPrefs.GetInt("Sound")));
        Assert.False(Find("musicOff").activeSelf);
        Assert.False(Find("SoundOff").activeSelf);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void ShowadStoresTheInterstitialFlag()
    {
        Start(2);
        // The flag is stored even though the stub's Advertisement never has an ad ready.
        Run("press Showad shad");
        Assert.Equal(1, PlayerPrefs.GetInt("Intestritial"));
    }
}
