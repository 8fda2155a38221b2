/*
 * Checks the delivery flow and the progress it saves: PlayerPrefs seeded on first start, the
 * results page and rewards after a delivery, the time text, level thresholds, mission unlocking
 * and the XP fraction. Some tests play through Run commands; others set PlayManager and
 * NewGameManager fields and call the NewDropPoint on DropPoint directly.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeliveryTests : GameTest
{
    NewDropPoint DropPoint { get { return Get<NewDropPoint>("DropPoint"); } }

    [Fact]
    public void FirstStartSeedsTheSaveAndALaterLoadKeepsIt()
    {
        Assert.Equal(0, PlayerPrefs.GetInt("crTruck"));
        Assert.True(PlayerPrefs.HasKey("xpPoints"));
        foreach (string key in new[] { "11", "21", "31", "41", "12", "22", "32", "42" })
            Assert.Equal(1, PlayerPrefs.GetInt(key));
        Assert.False(PlayerPrefs.HasKey("13"));
        // A reload after the prefs are changed must keep both edited values rather than seed them
        // again.
        Run("pref xpPoints 500", "pref 11 0", "scene PlayOne");
        Assert.Equal(500, PlayerPrefs.GetInt("xpPoints"));
        Assert.Equal(0, PlayerPrefs.GetInt("11"));
    }

    /// <summary>City 1, mission 1, with damage 20.5 and traffic 30: time 144 + distance 183 + job 300 - 50.5.</summary>
    [Fact]
    public void DeliveryCountsResultsSavesProgressAndOpensTheCompletePage()
    {
        Run("set GameManager _goodsDamage 20.5", "set GameManager _trafficTickets 30");
        Run("click MapButton", "click Card11", "click Accept11", "wait 5", "enter DropPoint(Clone)", "wait 5");
        Assert.Equal("5 secs", Get<Text>("TimeText").text);
        Assert.Equal("Hills - Desert", Get<Text>("RoadText").text);
        Assert.Equal("Furniture", Get<Text>("PassengerText").text);
        Assert.Equal("144", Get<Text>("TimeBonus").text);
        Assert.Equal("183", Get<Text>("DistanceBonus").text);
        Assert.Equal("20", Get<Text>("DamageCharges").text);
        // The sum is 576.5 and the damage of 20.5 shows as 20, so both lose their fractions on
        // display and in the save.
        Assert.Equal("576", Get<Text>("TotalRevenue").text);
        Assert.Equal(576, PlayerPrefs.GetInt("MyMoney"));
        // City 1's mission 1 gives 250 XP, less the 0.2 fraction.
        Assert.Equal("200", Get<Text>("Experience").text);
        Assert.Equal(200, PlayerPrefs.GetInt("xpPoints"));
        Assert.Equal(1, PlayerPrefs.GetInt("curLvl"));
        // Delivering city 1's mission 1 sets key 23 to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("23"));
        Assert.False(Find("Mission7").activeSelf);
        Assert.True(Find("CompletePanel").activeInHierarchy);
    }

    [Fact]
    public void TimeTakenOfAMinuteOrMoreShowsWholeMinutes()
    {
        // 150 s is 2.5 minutes, shown as 2 mins.
        Run("click MapButton", "click Card00", "click Accept00", "set Timer _thetimetaken 150", "enter DropPoint(Clone)");
        Assert.Equal("2 mins", Get<Text>("TimeText").text);
    }

    [Fact]
    public void LevelThresholdsKeepTheLevelBelow100AndFrom15000()
    {
        int[,] cases = { { 99, 7 }, { 100, 1 }, { 299, 1 }, { 300, 2 }, { 749, 3 }, { 14999, 15 }, { 15000, 7 } };
        for (int i = 0; i < cases.GetLength(0); i++)
        {
            // Resetting curLvl to 7 before each case makes an unchanged level visible: 99 and
            // 15000 leave 7, while 100 to 14999 map to levels 1 to 15.
            PlayerPrefs.SetInt("curLvl", 7);
            PlayerPrefs.SetInt("xpPoints", cases[i, 0]);
            DropPoint.XpPointsAndLevelUp();
            Assert.Equal(cases[i, 1], PlayerPrefs.GetInt("curLvl"));
        }
    }

    [Fact]
    public void OnlyMissionsZeroToThreeUnlockTheNext()
    {
        NewGameManager.instance._currentCityNo = 1;
        NewGameManager.instance._currMissionIndex = 3;
        // City 1 with index 3 sets key 25; index 4 must add no key 26.
        DropPoint.UnlockNextMission();
        Assert.Equal(1, PlayerPrefs.GetInt("25"));
        NewGameManager.instance._currMissionIndex = 4;
        DropPoint.UnlockNextMission();
        Assert.False(PlayerPrefs.HasKey("26"));
    }

    [Fact]
    public void TheXpFractionIsTakenOffAndTheRestKeptWhole()
    {
        // With fraction 0.25, three quarters of the mission's XP is kept as a whole number, 112,
        // in both the field and the saved total.
        PlayManager.instance.xp = 0.25f;
        NewGameManager.instance._currMissionIndex = 1;
        DropPoint.EarnedXpPoints();
        Assert.Equal(112, DropPoint._xpthisMission);
        Assert.Equal(112, PlayerPrefs.GetInt("xpPoints"));
    }
}
