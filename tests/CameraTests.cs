/*
 * Runs the game's camera views and checks where they leave the Main Camera. Each test drives play
 * with Run commands (key presses, clicks, waits, drags, field sets), then checks the camera's
 * position within 0.01 units through Near, its parent, which camera components are enabled and
 * which panels show.
 */
using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
    static bool Near(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.01f; }

    static void PressC(int times = 1)
    {
        for (int i = 0; i < times; i++)
            Run("key C");
    }

    [Fact]
    public void CPressesStepThroughTheViewsAndSkipAMissingWheelView()
    {
        Transform cam = Find("Main Camera").transform;
        // Wheel0 is inactive here, so three presses reach the orbit view and the fourth the
        // unparented chase camera.
        Find("Wheel0").SetActive(false);
        PressC();
        Assert.Equal(6, PlayManager.instance.CameraCount);
        Assert.Equal("Truck0", cam.parent.name);
        Assert.True(Near(Find("InView0").transform.position, cam.position));
        Assert.Equal(80f, Get<Camera>("Main Camera").fieldOfView);
        Assert.True(Find("Mirror0").activeSelf);
        PressC();
        Assert.True(Near(Find("Cockpit0").transform.position, cam.position));
        PressC();
        Assert.True(Get<RCCCameraOrbit>("Main Camera").enabled);
        PressC();
        Assert.True(Get<RCCCarCamera>("Main Camera").enabled);
        Assert.Null(cam.parent);
    }

    [Fact]
    public void TheTourVisitsTheCityPointsThenHandsOverToPlay()
    {
        Transform cam = Find("Main Camera").transform;
        // Traced by the asserts: at 5 s the camera is on T1_1 with PlayUI hidden, at 8.5 s on
        // T1_2, and by 12 s the cockpit view, Panel1 and PlayUI are back.
        Run("click TourButton", "wait 5");
        Assert.True(Near(Find("T1_1").transform.position, cam.position));
        Assert.False(Find("PlayUI").activeSelf);
        Run("wait 3.5");
        Assert.True(Near(Find("T1_2").transform.position, cam.position));
        Run("wait 3.5");
        Assert.True(Find("Panel1").activeSelf);
        Assert.True(Get<RCCCarChange>("Main Camera").enabled);
        Assert.True(Find("PlayUI").activeSelf);
        Assert.True(Near(Find("Cockpit0").transform.position, cam.position));
        // Another city's tour starts at its own first point.
        Run("scene PlayOne", "set GameManager _currentCityNo 1", "click TourButton");
        Assert.True(Near(Find("T2_0").transform.position, Find("Main Camera").transform.position));
    }

    [Fact]
    public void ATourOfACityOutsideZeroToThreeHandsOverAtOnce()
    {
        // Panel1 is back after 4.1 s, before a city 0 tour has even reached T1_1.
        Run("set GameManager _currentCityNo 4", "click TourButton", "wait 4.1");
        Assert.True(Find("Panel1").activeSelf);
    }

    [Fact]
    public void ThePassengerViewShowsInCoachBusModeAndLeavingItMovesOn()
    {
        Run("set PlayManager CoachBusActive true", "set Truck0 PassangerViewShow true", "click PassengerButton");
        Assert.True(Near(Find("PassengerView0").transform.position, Find("Main Camera").transform.position));
        Assert.True(Find("PassangerBoardPanel").activeSelf);
        // With PassangerViewShow cleared, the second click leaves the view: the board panel hides
        // and the chase camera returns.
        Run("set Truck0 PassangerViewShow false", "click PassengerButton");
        Assert.False(Find("PassangerBoardPanel").activeSelf);
        Assert.True(Get<RCCCarCamera>("Main Camera").enabled);
    }

    [Fact]
    public void TheOrbitViewTurnsWithADragButNotOneOverUI()
    {
        PressC(4);
        Transform cam = Find("Main Camera").transform;
        float yaw = cam.eulerAngles.y;
        Run("drag 10 0");
        Assert.Equal(yaw + 10f, cam.eulerAngles.y, 2);
        Assert.Equal(12f, Vector3.Distance(cam.position, Find("Truck0").transform.position), 2);
        // Pointer 0 now counts as over UI, so the second drag must leave the yaw where the first
        // one put it.
        Engine.pointersOverUI.Add(0);
        Run("drag 10 0");
        Assert.Equal(yaw + 10f, cam.eulerAngles.y, 2);
    }

    [Fact]
    public void BringingUpATruckGivesTheMainCameraItsConfig()
    {
        // After PlayerUpdate with crTruck 1, distance is 16 rather than the component's default
        // 10; height 5 equals its default.
        PlayerPrefs.SetInt("crTruck", 1);
        PlayManager.instance.PlayerUpdate();
        RCCCarCamera carCamera = Get<RCCCarCamera>("Main Camera");
        Assert.Equal(16f, carCamera.distance);
        Assert.Equal(5f, carCamera.height);
    }
}
