using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Works out the current mission's bonuses and charges for the job-complete page.
/// </summary>
public class NewUIManager : MonoBehaviour {

    public Button[] StartButtons;

    /// <summary>
    /// The whole seconds left on the mission's clock, never below 0.
    /// </summary>
    public float CalculateTimeBonus()
    {
        NewGameManager gm = NewGameManager.instance;
        float left = gm._gmMissionsLevels[gm._currentCityNo]._missions[gm._currMissionIndex]._timers - FindObjectOfType<TImerScript>()._thetimetaken;
        return Mathf.Max(0f, Mathf.FloorToInt(left));
    }

    /// <summary>
    /// The whole distance from the city's pick point to the mission's drop point.
    /// </summary>
    public float TDistanceBonus()
    {
        NewGameManager gm = NewGameManager.instance;
        Transform pickPoint = PlayManager.instance.PickPoints[gm._currentCityNo].GetChild(0);
        return Mathf.FloorToInt(Vector3.Distance(pickPoint.position, gm._gmMissionsLevels[gm._currentCityNo]._missions[gm._currMissionIndex]._dropPoint.position));
    }

    public float JobMoneyBonus()
    {
        NewGameManager gm = NewGameManager.instance;
        return gm._gmMissionsLevels[gm._currentCityNo]._missions[gm._currMissionIndex]._jobMoney;
    }

    public float trafficViolationPenalty()
    {
        return NewGameManager.instance._trafficTickets;
    }

    public float GoodsDamageCharges()
    {
        return NewGameManager.instance._goodsDamage;
    }

    public void DisableStartButtons()
    {
        foreach (Button button in StartButtons)
        {
            button.interactable = false;
        }
    }

    public void LevelCompletePannelEnable()
    {
        UIAnimation.instance.CompleteJob();
    }
}
