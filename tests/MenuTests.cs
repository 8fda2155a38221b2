/*
 * Drives the menu, page and popup flows of the scenes through text commands, then checks the
 * outcome through active flags, transforms, Time.timeScale, PlayerPrefs and the captured console
 * output. Timed steps depend on the "wait" command advancing the simulated clock, so each wait is
 * chosen to outlast the transition it covers.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Uses activeInHierarchy, so an object under an inactive parent counts as hidden; an unknown
    /// name makes Find return null and the test throws instead of failing an assertion.
    /// </summary>
    static bool Active(string name) { return Find(name).activeInHierarchy; }

    [Fact]
    public void ClickingTheLinkOpensItsAddressAndBesideItNothing()
    {
        // Pointer x values of 10 and 200 miss the clickable part of the link, so neither click may
        // log an OpenURL line; x of 80 hits it.
        Run("mouse 10 0", "click Link", "mouse 200 0", "click Link");
        Assert.DoesNotContain("OpenURL", log.ToString());
        Run("mouse 80 0", "click Link");
        Assert.Contains("OpenURL https://example.com/trucks", log.ToString());
    }

    [Fact]
    public void TheBackgroundTiltsTowardThePointer()
    {
        // Two seconds let the tilt settle; eulerAngles wraps negatives into 0 to 360, so 357 on x
        // means about -3 degrees and 5 on y means +5.
        Run("mouse 1280 720", "wait 2");
        Vector3 euler = Find("Background").transform.eulerAngles;
        Assert.InRange(euler.x, 356.9f, 357.1f);
        Assert.InRange(euler.y, 4.9f, 5.1f);
    }

    [Fact]
    public void TheStartOfferSlidesInOnceAndOutOnEitherAnswer()
    {
        Run("wait 1");
        Assert.Equal(0f, Find("Popup").transform.localPosition.y);
        // Answering yes both hides the popup and stores the offer flag in PlayerPrefs, and it
        // brings up the splash, which is gone nine seconds later.
        Run("click YesSure", "wait 1");
        Assert.Equal(-800f, Find("Popup").transform.localPosition.y);
        Assert.Equal(1, PlayerPrefs.GetInt("startupoffer"));
        Assert.True(Active("Splash"));
        Run("wait 9");
        Assert.False(Active("Splash"));
        // The static startupAdShown flag survives a scene reload, so the offer stays down on the
        // second load.
        Run("scene PlayOne", "wait 1");
        Assert.Equal(-800f, Find("Popup").transform.localPosition.y);
        Assert.False(Active("Splash"));
        // Clearing the static flag by hand lets the next load show the offer again so the No
        // answer can be checked.
        StartPromp.startupAdShown = false;
        Run("scene PlayOne", "wait 1", "click NoThanks", "wait 1");
        Assert.Equal(-800f, Find("Popup").transform.localPosition.y);
    }

    [Fact]
    public void StoreOpensAndGoesBackToPlay()
    {
        Run("click StoreButton");
        Assert.True(Active("StorePanel"));
        Assert.False(Active("Panel1"));
        Run("wait 0.5", "click StoreBack", "wait 1");
        Assert.True(Active("Panel1"));
        Assert.False(Active("FadeSettingPanel"));
    }

    [Fact]
    public void SettingsPauseAndGoBackAlsoThroughEscapeUnlessBlocked()
    {
        Run("click SettingsButton");
        Assert.True(Active("SettingPanel") && Active("PausePanel"));
        Assert.False(Active("PlayUI") || Active("MiniMap"));
        // Opening settings in the play scene stops game time, and going back restores it to 1.
        Assert.Equal(0f, Time.timeScale);
        Run("wait 0.5", "click SettingsBack", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("PausePanel") || Active("FadeSettingPanel"));
        // The back listener went with its rewind: leaving the store later keeps the pause panel.
        Find("PausePanel").SetActive(true);
        Run("click StoreButton", "wait 0.5", "click StoreBack", "wait 1");
        Assert.True(Active("PausePanel"));

        // Escape opens the same settings and pause panels, but not while the job page is open.
        Run("scene PlayOne", "key Escape");
        Assert.True(Active("SettingPanel") && Active("PausePanel"));
        Assert.Equal(0f, Time.timeScale);
        Run("scene PlayOne", "click JobButton", "key Escape");
        Assert.False(Active("SettingPanel"));
        // Only the play scene pauses for settings.
        Time.timeScale = 1f;
        Run("scene garage", "click SettingsButton");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ExitMenuShowsExactlyOneBackground()
    {
        Run("click ExitButton");
        // Exactly one of the three backgrounds must be active, not none and not several.
        Assert.Single(new[] { "BgImg1", "BgImg2", "BgImg3" }.Where(Active));
        Assert.True(Active("ExitMenuAnim"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void CityMapOpensAndGoesBackBothWays()
    {
        // 1.1 seconds outlasts the fade, after which the fade panel is off and the map stays up.
        Run("click MapButton", "wait 1.1");
        Assert.True(Active("CityMapPanel"));
        Assert.False(Active("FadePanel"));
        Run("click MapBack");
        Assert.False(Active("CityMapPanel"));
        // Going to the garage leaves the map visible until its fade ends.
        Run("click MapButton", "wait 1.1", "click MapToGarageButton");
        Assert.True(Active("CityMapPanel"));
        Run("wait 1.1");
        Assert.False(Active("CityMapPanel") || Active("FadePanel"));
    }

    [Fact]
    public void JobPageGoesInAndOutToPlay()
    {
        Run("pref ControlsSet 1", "set JobPageAnim hasOnComplete true", "click JobButton");
        Assert.True(Active("JobPanel"));
        Run("click JobStart");
        Assert.False(Active("JobPanel"));
        Assert.True(Active("Panel1") && Active("MinMapObj"));
        Assert.True(PlayManager.instance.SteeringGet);
    }

    [Fact]
    public void JobCompletePageGoesInAndBackToPlay()
    {
        Run("pref ControlsSet 1");
        // Called directly, not through a command; while the panel shows, steering is off and the
        // log holds the ad message.
        Get<NewUIManager>("UIManager").LevelCompletePannelEnable();
        Assert.True(Active("CompletePanel"));
        Assert.False(PlayManager.instance.SteeringGet);
        Assert.Contains("an ad would show", log.ToString());
        Run("click ContinueButton");
        Assert.False(Active("CompletePanel"));
        Assert.True(Active("Panel1") && PlayManager.instance.SteeringGet);
    }

    [Fact]
    public void ResetRestartsThePagesInfoTogglesItsPanelAndHomeFadesBack()
    {
        // Counting completions of the map tween shows that reset restarts it exactly once within
        // 1.1 seconds.
        int restarted = 0;
        Get<DOTweenAnimation>("CityMapAnim").onComplete.AddListener(() => restarted++);
        Run("click ResetButton", "wait 1.1");
        Assert.Equal(1, restarted);
        Assert.DoesNotContain(PlayManager.instance.Panels, p => p.activeSelf);
        Run("click InfoButton");
        Assert.True(Active("InfoPanel"));
        // Switching the home animation off first proves that the home click is what turns it back
        // on.
        Find("HomePageAnim").SetActive(false);
        Run("click HomeButton");
        Assert.True(Active("HomePageAnim") && Active("FadePanel"));
    }
}
