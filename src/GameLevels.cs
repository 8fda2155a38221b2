using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One city: its missions in order.
/// </summary>
[System.Serializable]
public class GameLevels {

    public List<Missions> _missions = new List<Missions>();
}

/// <summary>
/// One mission. _keyIndex names its unlock key, (city + 1) * 10 + mission + 1.
/// </summary>
[System.Serializable]
public class Missions {

    public Transform _dropPoint;
    public int _timers; // seconds allowed, also the fuel tank's size
    public string CityName;
    public string CouriorCity;
    public string CouriorType;
    public int _expPoints;
    public int _keyIndex;
    public int _jobMoney;
}
