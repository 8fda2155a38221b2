using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The play scene's manager: panels, the player's truck, fuel and the mission's play state.
/// </summary>
public class PlayManager : MonoBehaviour {

    public static PlayManager instance;
    public GameObject[] Mission; // six slots per city
    public int MissionNum;
    public GameObject[] PlayerTrailer; // one per city
    public bool MissionActive;
    public Slider FuelSlider;
    public Text MissionRoadText;
    public Text TravelPassangerText;
    public float GoodsDamage;
    public int Gold;
    public float xp; // fraction of a mission's XP taken off
    public int ShowPreview;
    public GameObject playerIns;
    public int CameraCount;
    public GameObject MiniMap;
    public GameObject MiniButton;
    public Transform[] T1; // each city's tour points
    public Transform[] T2;
    public Transform[] T3;
    public Transform[] T4;
    public bool CoachBusActive;
    public GameObject CompletePanel;
    public GameObject PassangerBoardPanel;
    public GameObject ExitPanel;
    public GameObject JobPanel;
    public GameObject TimeOutPanel;
    public GameObject SettingPanel;
    public GameObject StorePanel;
    public GameObject InfoPanel;
    public GameObject PausePanel;
    public GameObject CityMapPanel;
    public GameObject PlayPanel;
    public GameObject MinMapObj;
    public GameObject[] playUIs;
    public bool PauseGame;
    public bool SteeringGet;
    public GameObject[] Panels;
    public GameObject[] Trucks;
    public Transform[] PickPoints; // one parent per city, its children the pick points

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Only Panels[n] stays active; a number past the end, such as 25, hides them all.
    /// </summary>
    public void PanelSettings(int n)
    {
        for (int i = 0; i < Panels.Length; i++)
        {
            Panels[i].SetActive(i == n);
        }
    }

    public void PlayGame()
    {
        PanelSettings(1);
    }

    public void AcceptMission()
    {
        PanelSettings(1);
    }

    public void MissionSelectActive(bool on)
    {
        CityMapPanel.SetActive(on);
    }

    public void ShowCityMapPanel()
    {
        CityMapPanel.SetActive(true);
    }

    /// <summary>
    /// A city outside 1..3 gets the first city's tour points.
    /// </summary>
    public Transform[] TourPoints(int city)
    {
        return city == 1 ? T2 : city == 2 ? T3 : city == 3 ? T4 : T1;
    }

    public void PickPointActive(int city, int point)
    {
        PickPoints[city].GetChild(point).gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows only the truck saved under "crTruck" and holds it until PlayerHoltGo.
    /// </summary>
    public void PlayerUpdate()
    {
        int truck = PlayerPrefs.GetInt("crTruck");
        for (int i = 0; i < Trucks.Length; i++)
        {
            Trucks[i].SetActive(i == truck);
        }
        playerIns = Trucks[truck];
        playerIns.GetComponent<Rigidbody>().isKinematic = true;
    }

    public void PlayerHoltGo()
    {
        playerIns.GetComponent<Rigidbody>().isKinematic = false;
    }

    public void FullFuel()
    {
        FuelSlider.value = FuelSlider.maxValue;
    }

    public void MissionUiTrigger()
    {
        MissionActive = false;
        PlayerTrailer[NewGameManager.instance._currentCityNo].SetActive(false);
        PanelSettings(25);
    }

    public void GetDamageFine()
    {
        GoodsDamage = NewGameManager.instance._goodsDamage;
    }

    public void CheckControls()
    {
        SteeringGet = PlayerPrefs.GetInt("ControlsSet") == 1;
    }

    public void CheckCamView()
    {
        // The minimap hides only in the interior view.
        MiniMap.SetActive(CameraCount != 6);
    }

    public void StartCameraUI()
    {
        // The play UI hides while the city tour runs.
        foreach (GameObject ui in playUIs)
        {
            ui.SetActive(CameraCount != 1);
        }
    }
}
