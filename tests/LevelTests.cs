/*
 * Drives scene 5 through typed commands and frames. The checks go through its objects, the drawn
 * lines, the spoken lines and PlayerPrefs, covering parking the stops in order, the countdown and
 * failed screen, the pause screen, coins, the walker and the hidden cube.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// The playerbus that Scenes.Level puts on the object named bus.
    /// </summary>
    static playerbus Bus => Script<playerbus>("bus");

    /// <summary>Parks each stop in order, each running its own camera, until the level is cleared.</summary>
    static void ParkEveryStop()
    {
        for (int stop = 0; stop < Scenes.Stops.Length; stop++)
        {
            // All four triggers of a stop are touched in one batch; stop 0 must then have switched
            // to cam1, stop 1 to cam2, and so on.
            Run(Scenes.Stops[stop].Select(tag => "touch bus " + tag).ToArray());
            Assert.True(Bus.cam[stop + 1].enabled);
            // 10.5 seconds is 525 frames of 0.02 s, spent between one stop and the next.
            Host.Wait(10.5f);
        }
    }

    [Fact]
    public void ParkingTheStopsInOrderClearsTheLevel()
    {
        Start(5);
        Assert.True(Find("startmesage").activeSelf);
        Host.Wait(5.1f);
        Assert.False(Find("startmesage").activeSelf);
        ParkEveryStop();
        Assert.Contains("texture clear at (300, 120, 450x240)", Engine.drawn);
        Assert.Equal(1, PlayerPrefs.GetInt("leveldone"));
        Assert.Equal(1, PlayerPrefs.GetInt("Intestritial"));
        // Once the level is cleared, running the countdown out must not bring up the failed
        // screen.
        Bus.startime = 0.1f;
        Host.Wait(20);
        Assert.DoesNotContain("texture failed at (330, 108, 400x390)", Engine.drawn);
        // The point (380, 310) lies inside the clear texture's rectangle, x 300 to 750 and y 120
        // to 360, and the button there loads scene 6.
        Run("click 380 310");
        Assert.Equal(6, Loaded);
    }

    [Fact]
    public void LevelDoneRisesOnlyWhileBelowTheBuildIndex()
    {
        // 5 is already stored, which equals this scene's index, so clearing leaves it at 5. From
        // 0, the first test sees it rise to 1.
        File.WriteAllLines(prefs, new[] { "leveldone=5" });
        Start(5);
        ParkEveryStop();
        Assert.Equal(5, PlayerPrefs.GetInt("leveldone"));
    }

    [Fact]
    public void ALaterStopsTriggersDoNothingWhileItsGroupIsOff()
    {
        Start(5);
        // Stop 1's group starts inactive, so its triggers are inactive through their parent and
        // Touch refuses them.
        foreach (var tag in Scenes.Stops[1])
            Assert.Contains("can't meet", Host.Run("touch bus " + tag));
        Host.Wait(3);
        Assert.False(Bus.cam[2].enabled);
        Assert.True(Bus.cam[0].enabled);
    }

    [Fact]
    public void CountdownShowsMinutesAndSecondsThenTheFailedScreen()
    {
        Start(5);
        Bus.startime = 125.52f;
        Host.Frame();
        // One frame of 0.02 s is taken off before display: 125.52 becomes 125.50, shown as 2
        // minutes and 5.50 seconds, with no leading zero on the seconds.
        Assert.Equal("2:5.50", Script<Text>("timer").text);
        Bus.startime = 0.1f;
        // 0.2 seconds is 10 frames, which runs 0.1 seconds out and brings up the failed screen at
        // time scale 0.01.
        Host.Wait(0.2f);
        Assert.Contains("texture failed at (330, 108, 400x390)", Engine.drawn);
        Assert.Equal(0.01f, Time.timeScale);
        Run("click 500 270");
        // The reload happens at the end of the click's frame; this extra frame lets the new
        // scene's scripts run before the checks.
        Host.Frame();
        // There are two loads of scene 5: the test's start and the restart.
        Assert.Equal(2, said.Count(line => line == "scene 5 \"day\" loaded"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(Bus.levelfailed);
    }

    [Fact]
    public void PauseSlowsAndMutesAndItsScreenResumesRestartsOrGoesHome()
    {
        Start(5);
        Run("click 50 320");
        Assert.Equal((0.01f, 0f), (Time.timeScale, AudioListener.volume));
        Assert.Contains("texture pause at (300, 60, 400x480)", Engine.drawn);
        Run("click 500 220");
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        // Each command runs its own frame, so the second click hits the pause screen that the
        // first one opened.
        Run("click 50 320", "click 500 340");
        Host.Frame();
        Assert.Equal(2, said.Count(line => line == "scene 5 \"day\" loaded"));
        Assert.Equal(1, Time.timeScale);
        // This pauses, then uses the pause screen's lowest button, which goes back to scene 0.
        Run("click 50 320", "click 500 460");
        Assert.Equal(0, Loaded);
    }

    [Fact]
    public void BusPicksUpACoin()
    {
        Start(5);
        Assert.Equal("0", Script<Text>("points").text);
        Assert.False(Find("sound").activeSelf);
        Run("touch bus coin1");
        Assert.Equal(100, PlayerPrefs.GetInt("coine"));
        Assert.Equal("100", Script<Text>("coine").text);
        Assert.Equal("100", Script<Text>("points").text);
        Assert.True(Find("sound").activeSelf);
        // The picked coin is destroyed at the end of the touch's frame, so it is gone by the time
        // this runs.
        Assert.Null(Find("coin1"));
    }

    [Fact]
    public void XpCoinSpinsAndCountsForTheBusOnly()
    {
        Start(5);
        var coin = Find("coin2");
        float before = coin.transform.eulerAngles.z;
        Host.Wait(1);
        // One second is 50 frames; at speed 90 the z angle has gained 90, checked to one decimal
        // place.
        Assert.Equal(90, coin.transform.eulerAngles.z - before, 1);
        // The walker is not the bus, so its touch leaves XPs at 0.
        Run("touch walker coin2");
        Assert.Equal(0, PlayerPrefs.GetInt("XPs"));
        Run("touch bus coin2");
        Assert.Equal(10, PlayerPrefs.GetInt("XPs"));
        Assert.Null(Find("coin2"));
    }

    [Fact]
    public void PointShowShowsTheStoredTotal()
    {
        File.WriteAllLines(prefs, new[] { "coine=300" });
        Start(5);
        Assert.Equal("300", Script<Text>("points").text);
    }

    [Fact]
    public void WalkerGoesAtTheStopmanTriggerOnly()
    {
        Start(5);
        // Touching the bus leaves the walker alone; only the stopman trigger destroys it.
        Run("touch walker bus");
        Assert.NotNull(Find("walker"));
        Run("touch walker stopman");
        Assert.Null(Find("walker"));
    }

    [Fact]
    public void HiderHidesItsCube()
    {
        Start(5);
        Assert.False(Find("cube").activeSelf);
    }
}
