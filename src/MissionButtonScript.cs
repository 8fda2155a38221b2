using UnityEngine;

/// <summary>
/// A mission card on the city map. Its child holds the card's accept button.
/// </summary>
public class MissionButtonScript : MonoBehaviour {

    public int _cityNo;
    public int _missionIndex;
    public bool clickableTrue;

    void Start()
    {
        // The card is clickable once the key named by its mission's _keyIndex holds 1.
        int key = NewGameManager.instance._gmMissionsLevels[_cityNo]._missions[_missionIndex]._keyIndex;
        clickableTrue = PlayerPrefs.GetInt(key.ToString()) == 1;
    }

    public void OnClickFunction()
    {
        NewGameManager.instance._currentCityNo = _cityNo;
        NewGameManager.instance._currMissionIndex = _missionIndex;
        if (clickableTrue)
        {
            GetComponentInChildren<NewAcceptButtonScript>().CurrCityMission();
        }
    }
}
