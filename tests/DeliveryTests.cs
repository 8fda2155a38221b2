using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeliveryTests : GameTest
{
    [Fact]
    public void DeliveryCountsResultsSavesProgressAndOpensTheCompletePage()
    {
        Run("click MapButton", "click Card11", "click Accept11", "wait 5", "enter DropPoint(Clone)", "wait 5");
        Assert.Equal("5 secs", Get<Text>("TimeText").text);
        Assert.Equal("Hills - Desert", Get<Text>("RoadText").text);
        Assert.Equal("Furniture", Get<Text>("PassengerText").text);
        Assert.Equal("144", Get<Text>("TimeBonus").text);
        Assert.Equal("183", Get<Text>("DistanceBonus").text);
        Assert.Equal("627", Get<Text>("TotalRevenue").text);
        Assert.Equal(627, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal(120, PlayerPrefs.GetInt("xpPoints"));
        Assert.Equal(1, PlayerPrefs.GetInt("curLvl"));
        Assert.Equal(1, PlayerPrefs.GetInt("23"));
        Assert.True(Find("CompletePanel").activeInHierarchy);
    }
}
