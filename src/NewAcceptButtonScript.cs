/*
 * Starts the selected mission when this button is clicked. Awake seeds two saved values, and Start
 * finds the managers and hooks the click to AcceptClickButton. The button stays disabled until
 * CurrCityMission enables it. On a permitted click, the current city and mission index into
 * NewGameManager's level list. From there it spawns the drop point, starts the timer and fuel
 * using the mission's _timers value, and activates one mission object through PlayManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewAcceptButtonScript : MonoBehaviour {

    public static NewAcceptButtonScript instance;
    public NewGameManager GMinstance;
    public NewUIManager _uimng;
    public TImerScript _tyminstance;
    public Button ThisButton;

    // Use this for initialization
    void Awake()
    {
        instance = this;
        // Keys are only written when absent, so values saved in earlier sessions are never reset
        // here.
        if (!PlayerPrefs.HasKey("cash")) 
        {
            PlayerPrefs.SetFloat("cash",0f);
          }
        if (!PlayerPrefs.HasKey("xpoints")) 
        {
            PlayerPrefs.SetFloat("xpoints",0f); 
        }
    }

	void Start ()
	{
        GMinstance = NewGameManager.instance;
        _uimng = FindObjectOfType<NewUIManager>();
        _tyminstance = FindObjectOfType<TImerScript>();
        gameObject.GetComponent<Button>().onClick.AddListener(AcceptClickButton);
        // The button is disabled at start, and CurrCityMission is the only shown code that enables
        // it.
        ThisButton.interactable = false;
    }

    public void CurrCityMission()
{
        ThisButton.interactable = true;
    }


    public void AcceptClickButton()
    {
        // The parent MissionButtonScript gates the click, so an enabled button can still do
        // nothing.
        if (!GetComponentInParent<MissionButtonScript>().clickableTrue)
        {
            return;
        }
      GetComponentInParent<MissionButtonScript>().OnClickFunction();
      // The timer is looked up again here rather than trusting the reference found in Start.
      _tyminstance = FindObjectOfType<TImerScript>();

      Instantiate(GMinstance._dropPoint, GMinstance._gmMissionsLevels[GMinstance._currentCityNo]._missions[GMinstance._currMissionIndex]._dropPoint.position,
                                                  Quaternion.identity);

      _tyminstance.ConvertSecondsToMinutes(GMinstance._gmMissionsLevels[GMinstance._currentCityNo]._missions[GMinstance._currMissionIndex]._timers);


        // Every mission object is hidden first, so only the one activated below remains visible.
        foreach (GameObject msn in PlayManager.instance.Mission)
        {
            msn.SetActive(false);
        }

       PlayManager.instance.MissionSelectActive(false);
        // PlayManager.Mission holds six missions per city back to back: city 2, mission 3 maps to
        // 3 + 12 = 15. A city number outside 0–3 activates nothing and leaves MissionNum
        // unchanged.
        if (GMinstance._currentCityNo == 0)
        {
            PlayManager.instance.Mission[GMinstance._currMissionIndex].SetActive(true);
            PlayManager.instance.PickPointActive(0, 0);
            PlayManager.instance.MissionNum = GMinstance._currMissionIndex;
        }
        else if (GMinstance._currentCityNo == 1)
        {
            PlayManager.instance.Mission[GMinstance._currMissionIndex + 6].SetActive(true);
            PlayManager.instance.PickPointActive(1, 0);
            PlayManager.instance.MissionNum = GMinstance._currMissionIndex + 6;
            
        }
        else if (GMinstance._currentCityNo == 2)
        {
            PlayManager.instance.Mission[GMinstance._currMissionIndex + 12].SetActive(true);
            PlayManager.instance.PickPointActive(2, 0);
            PlayManager.instance.MissionNum = GMinstance._currMissionIndex + 12;
        }
        else if (GMinstance._currentCityNo == 3)
        {
            PlayManager.instance.Mission[GMinstance._currMissionIndex + 18].SetActive(true);
            PlayManager.instance.PickPointActive(3, 0);
            PlayManager.instance.MissionNum = GMinstance._currMissionIndex + 18;
        }
        PlayManager.instance.AcceptMission();
        PlayManager.instance.PlayerHoltGo();

        PlayManager.instance.PlayerTrailer[NewGameManager.instance._currentCityNo].SetActive(true);
        PlayManager.instance.MissionActive = true;
        // The fuel maximum uses the same _timers value that was passed to the timer above.
        PlayManager.instance.FuelSlider.maxValue = GMinstance._gmMissionsLevels[GMinstance._currentCityNo]._missions[GMinstance._currMissionIndex]._timers;
        PlayManager.instance.FullFuel();
        _tyminstance.startCounter = true;
    }
}
