/*
 * Holds the shared mission state: a singleton, the drop point prefab, and the current city and
 * mission indices. Those indices select entries in _gmMissionsLevels, first by city and then by
 * mission. Awake sets default saved values only where keys are missing, so progress from earlier
 * sessions is kept.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewGameManager : MonoBehaviour {

    public static NewGameManager instance;
    public GameObject _dropPoint;
    /// <summary>
    /// Other scripts use this as the mission index within the current city's _missions list.
    /// </summary>
    public int _currMissionIndex;
    public float _trafficTickets;
    public float _goodsDamage;
    public float _xpPoints;
    public List<GameLevels> _gmMissionsLevels = new List<GameLevels>(); // list of (mission class) = game Levels <Cities>  = City 1,City2...
    public int _currentCityNo;

    public Collider[] _trailersTriggersandColliders;

    void Awake()
    {
        instance = this;
        if (!PlayerPrefs.HasKey("crTruck")) 
        {
            PlayerPrefs.SetInt("crTruck",0);
        }

        if (!PlayerPrefs.HasKey("xpPoints"))
        {
            PlayerPrefs.SetInt("xpPoints", 0);
        }

        // These eight two-digit keys are the same kind of string key that UnlockNextMission sets
        // to 1 from a mission's _keyIndex.
        if (!PlayerPrefs.HasKey("11"))
        {
            PlayerPrefs.SetInt("11", 1);
        }
        if (!PlayerPrefs.HasKey("21"))
        {
            PlayerPrefs.SetInt("21", 1);
        }
        if (!PlayerPrefs.HasKey("31"))
        {
            PlayerPrefs.SetInt("31", 1);
        }
        if (!PlayerPrefs.HasKey("41"))
        {
            PlayerPrefs.SetInt("41", 1);
        }

        if (!PlayerPrefs.HasKey("12"))
        {
            PlayerPrefs.SetInt("12", 1);
        }
        if (!PlayerPrefs.HasKey("22"))
        {
            PlayerPrefs.SetInt("22", 1);
        }
        if (!PlayerPrefs.HasKey("32"))
        {
            PlayerPrefs.SetInt("32", 1);
        }
        if (!PlayerPrefs.HasKey("42"))
        {
            PlayerPrefs.SetInt("42", 1);
        }
    }
}
