/*
 * Runs the delivery-complete sequence. JobDoneTrigger stops the timer, hides the active mission
 * and fills the result texts, then starts levelFinishRoutine. The routine unlocks the next
 * mission, adds this mission's XP and sets the level from the saved XP total, and shows the result
 * panel. It then feeds each bonus and charge into its counter at staggered delays, and adds the
 * net revenue to the saved "MyMoney". Mission data comes from NewGameManager's current city and
 * mission indices, and the bonus amounts come from NewUIManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class NewDropPoint : MonoBehaviour
{
    
    public static NewDropPoint instance;

    public NewUIManager _uimng;
    public NewGameManager _gmngInst;
    public TImerScript _tmInst;


    public TotalTImeBonus _toytymBonus;
    public DistanceBonus _dstb;
    public JobMoneyBonus _jbInst;

    public TotalRevenueBonus _toRb;
    public GoodDamageCharges _gdch;
    public TrafficViolationCharges _traffcVic;
    public TotalRevenueBonus _totalrvnInst;
    public ExperiencePts _experInts;

    public Text _levelText;
    public Text _exPointsTextRty;
    public Text _timetakentextminutes;
    public Text _distancetakentext;
    public int _xpthisMission;

    private float timeBonus;
    private float trafficPenalty;
    private float goodsDamagePenalty;
    private float jbMnbonus;
    private float dstBonus;


    void Awake()
    {
        instance = this;
    }

    public void JobDoneTrigger()
    {
        Debug.Log("name is============" + this.gameObject.name);
        PlayManager.instance.MissionUiTrigger();
        // MissionNum is the flattened index that the accept button set when the mission began.
        PlayManager.instance.Mission[PlayManager.instance.MissionNum].SetActive(false);
        // These values are read again in levelFinishRoutine, and those later reads are the ones
        // the counters use.
        timeBonus = _uimng.CalculateTimeBonus();
        trafficPenalty = _uimng.trafficViolationPenalty();
        goodsDamagePenalty =_uimng.GoodsDamageCharges();
        jbMnbonus = _uimng.JobMoneyBonus();
        dstBonus = _uimng.TDistanceBonus();
        _tmInst.startCounter = false;

       float seconds = _tmInst._thetimetaken;

		// Times of a minute or more show whole minutes, truncated: 150 s becomes (int)150 / 60 =
		// 2, shown as "2 mins". Shorter times show seconds rounded by "f0".
		if (seconds >= 60) {
			seconds = (int)seconds / 60;
					_timetakentextminutes.text = seconds.ToString ("f0") + " mins";
			}else{
					_timetakentextminutes.text = seconds.ToString ("f0") + " secs";
				  }
        _distancetakentext.text = "90 km";

        PlayManager.instance.MissionRoadText.text =  _gmngInst._gmMissionsLevels[_gmngInst._currentCityNo]._missions[_gmngInst._currMissionIndex].CityName +
        " - "+ _gmngInst._gmMissionsLevels[_gmngInst._currentCityNo]._missions[_gmngInst._currMissionIndex].CouriorCity;
        PlayManager.instance.TravelPassangerText.text = _gmngInst._gmMissionsLevels[_gmngInst._currentCityNo]._missions[_gmngInst._currMissionIndex].CouriorType;
        StartCoroutine(levelFinishRoutine());
    }
    public IEnumerator levelFinishRoutine()
    {
        // The next mission is unlocked before the first wait, so it is saved even if the routine
        // stops early.
        UnlockNextMission();
        _uimng.DisableStartButtons();
        yield return new WaitForSeconds(0.25f);
        _uimng.LevelCompletePannelEnable();
        timeBonus = _uimng.CalculateTimeBonus();
        trafficPenalty = _uimng.trafficViolationPenalty();
        goodsDamagePenalty = _uimng.GoodsDamageCharges();
        jbMnbonus = _uimng.JobMoneyBonus();
        dstBonus = _uimng.TDistanceBonus();
        // XP must be added before the level check, which reads the updated saved total. It also
        // sets _xpthisMission, which the XP counter uses later.
        EarnedXpPoints();
        XpPointsAndLevelUp();
        _exPointsTextRty.text = PlayerPrefs.GetInt("xpPoints").ToString();
        _levelText.text = "Level " + PlayerPrefs.GetInt("curLvl").ToString();
        yield return new WaitForSeconds(0.05f);
        _toytymBonus._earnedRewards = timeBonus;
        _toytymBonus._startCounter = true;
        yield return new WaitForSeconds(0.32f);
        _dstb._earnedRewards = dstBonus;
        _dstb._startCounter = true;
        yield return new WaitForSeconds(0.32f);
        _experInts._earnedRewards = _xpthisMission;
        _experInts._startCounter = true;
        yield return new WaitForSeconds(1.15f);
        _jbInst._earnedRewards = jbMnbonus;
        _jbInst._startCounter = true;
        yield return new WaitForSeconds(0.32f);
        // GetDamageFine is called before GoodsDamage is read, so that it can update that value
        // first.
        PlayManager.instance.GetDamageFine();
        _gdch._earnedRewards = PlayManager.instance.GoodsDamage;
        _gdch._startCounter = true;
        yield return new WaitForSeconds(0.32f);
        _traffcVic._earnedRewards = trafficPenalty;
        _traffcVic._startCounter = true;
        yield return new WaitForSeconds(0.15f);
        // Net revenue is the time, distance and job bonuses minus the damage and traffic charges:
        // 100 + 50 + 200 − 30 − 20 = 300. XP is not part of it.
        _totalrvnInst._earnedRewards = (_toytymBonus._earnedRewards
                                        + _dstb._earnedRewards
                                        + _jbInst._earnedRewards) - _gdch._earnedRewards - _traffcVic._earnedRewards;
        _totalrvnInst._startCounter = true;
        // The money total is reloaded from saved data before adding, so it always builds on the
        // stored amount.
        PlayManager.instance.Gold = PlayerPrefs.GetInt("MyMoney");
        // The int cast drops any fractional part of the total, so 12.5 adds 12.
        PlayManager.instance.Gold = PlayManager.instance.Gold+(int)_totalrvnInst._earnedRewards;
        PlayerPrefs.SetInt("MyMoney", PlayManager.instance.Gold);
    }


    public void EarnedXpPoints()
    {
      // With 80 base XP and PlayManager.xp at 0.25, the reduction is 20 and 60 is awarded. The int
      // cast drops any fraction.
      float earngXpPoints = _gmngInst._gmMissionsLevels[_gmngInst._currentCityNo]._missions[_gmngInst._currMissionIndex]._expPoints;
       float Xppoints_red = ReducedXpPoints(earngXpPoints);
       float actualXppoints = earngXpPoints - Xppoints_red;
        _xpthisMission = (int)actualXppoints;
        int totalXppoints = PlayerPrefs.GetInt("xpPoints") + _xpthisMission;
       PlayerPrefs.SetInt("xpPoints", totalXppoints);
    }

    /// <summary>
    /// Returns the share of XP to remove, not the XP that remains.
    /// </summary>
    public float ReducedXpPoints(float _earnedXP)
    {
        return _earnedXP * PlayManager.instance.xp;
    }

    public void UnlockNextMission()
    {
        // Only indices 0–3 unlock the next mission, so index + 1 reads at most mission 4. The key
        // is that mission's _keyIndex as a string, set to 1.
        if (_gmngInst._currMissionIndex < 4)
        {
            int keynum = _gmngInst._gmMissionsLevels[_gmngInst._currentCityNo]._missions[_gmngInst._currMissionIndex + 1]._keyIndex;
            PlayerPrefs.SetInt(keynum.ToString(), 1);
        }
    }

    public void XpPointsAndLevelUp()
    {
        // Each band maps the saved XP to a level: 750 XP falls in 700–1199 and gives level 3.
        // Below 100 or at 15000 and above, curLvl is left as it was.
        if (PlayerPrefs.GetInt("xpPoints") >= 100 && PlayerPrefs.GetInt("xpPoints") < 300)
        {
            PlayerPrefs.SetInt("curLvl",1);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 300 && PlayerPrefs.GetInt("xpPoints") < 700)
        {
            PlayerPrefs.SetInt("curLvl", 2);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 700 && PlayerPrefs.GetInt("xpPoints") < 1200)
        {
            PlayerPrefs.SetInt("curLvl", 3);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 1200 && PlayerPrefs.GetInt("xpPoints") < 1800)
        {
            PlayerPrefs.SetInt("curLvl", 4);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 1800 && PlayerPrefs.GetInt("xpPoints") < 2500)
        {
            PlayerPrefs.SetInt("curLvl", 5);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 2500 && PlayerPrefs.GetInt("xpPoints") < 3300)
        {
            PlayerPrefs.SetInt("curLvl", 6);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 3300 && PlayerPrefs.GetInt("xpPoints") < 4200)
        {
            PlayerPrefs.SetInt("curLvl", 7);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 4200 && PlayerPrefs.GetInt("xpPoints") < 5200)
        {
            PlayerPrefs.SetInt("curLvl", 8);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 5200 && PlayerPrefs.GetInt("xpPoints") < 6300)
        {
            PlayerPrefs.SetInt("curLvl", 9);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 6300 && PlayerPrefs.GetInt("xpPoints") < 7500)
        {
            PlayerPrefs.SetInt("curLvl", 10);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 7500 && PlayerPrefs.GetInt("xpPoints") < 8800)
        {
            PlayerPrefs.SetInt("curLvl", 11);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 8800 && PlayerPrefs.GetInt("xpPoints") < 10200)
        {
            PlayerPrefs.SetInt("curLvl", 12);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 10200 && PlayerPrefs.GetInt("xpPoints") < 11700)
        {
            PlayerPrefs.SetInt("curLvl", 13);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 11700 && PlayerPrefs.GetInt("xpPoints") < 13300)
        {
            PlayerPrefs.SetInt("curLvl", 14);
        }
        else if (PlayerPrefs.GetInt("xpPoints") >= 13300 && PlayerPrefs.GetInt("xpPoints") < 15000)
        {
            PlayerPrefs.SetInt("curLvl", 15);
        }
    }
}
