/*
 * Starts missions from the map, lets a mission clock run out, and reloads the scene with saved
 * preview prefs to check which truck and controls appear.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void ALockedAcceptDoesNothingAndAnUnlockedOneStartsItsMission()
    {
        TImerScript timer = Get<TImerScript>("Timer");
        // Card02 is locked, so accepting it spawns no drop point and leaves the timer stopped.
        Run("click MapButton", "click Card02", "click Accept02");
        Assert.Null(Find("DropPoint(Clone)"));
        Assert.False(timer.startCounter);
        Run("click Card21", "click Accept21");
        // Card21 stands for level index 2 and mission index 1.
        Missions mission = NewGameManager.instance._gmMissionsLevels[2]._missions[1];
        Assert.Equal(mission._dropPoint.position, Find("DropPoint(Clone)").transform.position);
        Assert.True(timer.startCounter);
        Assert.True(Find("Mission13").activeSelf);
        Assert.True(Find("PickPoint2").activeSelf);
        Assert.True(Find("Trailer2").activeSelf);
        Slider fuel = Get<Slider>("FuelSlider");
        // The fuel slider is sized and filled from the mission's _timers value.
        Assert.Equal(mission._timers, fuel.maxValue);
        Assert.Equal(mission._timers, fuel.value);
    }

    [Fact]
    public void TheTimeOutPanelShowsWhenTheMissionClockRunsOut()
    {
        // The time-out panel must appear between 119 and 121 seconds after accepting.
        Run("click MapButton", "click Card00", "click Accept00", "wait 119");
        Assert.False(Find("TimeOutPanel").activeSelf);
        Run("wait 2");
        Assert.True(Find("TimeOutPanel").activeSelf);
    }

    [Fact]
    public void ThePreviewStartBringsUpTheSavedTruckAndControls()
    {
        // The prefs are written before reloading so that the loaded scene reads them.
        PlayerPrefs.SetInt("Preview", 1);
        PlayerPrefs.SetInt("crTruck", 1);
        PlayerPrefs.SetInt("ControlsSet", 1);
        SceneLoader.Load();
        Engine.Tick(Program.Frame);
        Run("wait 2.2");
        Assert.True(Find("Truck1").activeSelf);
        Assert.False(Find("Truck0").activeSelf);
        Assert.Equal("Truck1", PlayManager.instance.playerIns.name);
        // Panel1 must be the only active panel.
        Assert.Equal(new[] { "Panel1" }, PlayManager.instance.Panels.Where(p => p.activeSelf).Select(p => p.name));
        Assert.True(PlayManager.instance.SteeringGet);
    }
}
