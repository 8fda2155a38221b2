/*
 * Drives the menu and in-game panel transitions by playing DOTween animations and switching panels
 * on the shared PlayManager singleton. Each public method is one transition: it activates the
 * target objects, plays their tweens forward or backwards, and records the transition in
 * screenNum. Several of them also set Time.timeScale and PlayManager's PauseGame or SteeringGet
 * flags. Many branches depend on the active scene name ("PlayOne", "garage" or "Home"). One-shot
 * listeners on the fade tweens hide the fade overlay once it finishes, and each listener removes
 * itself when it runs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
public class UIAnimation : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the most recently awakened instance; other scripts reach the transitions
	/// through it.
	/// </summary>
	public static UIAnimation instance;
	public DOTweenAnimation FadePanel;
	public DOTweenAnimation FadePanelReverce;
	public DOTweenAnimation[] Store;
	public DOTweenAnimation[] HomePage;
	public DOTweenAnimation InfoPanel;
	public DOTweenAnimation[] SettingsPage;
	public DOTweenAnimation FadeSettingPanel;
	public DOTweenAnimation[] CityMap;
	public DOTweenAnimation[] JobPage;
	public DOTweenAnimation[] JobCompletePage;
	public DOTweenAnimation[] ExitMenu;
	[HideInInspector]
	public int screenNum = 0;
	public bool AdmoveRemove=true;
	private bool ExitActive = false;
	/// <summary>
	/// Holds the last random pick from ExitOnButton, 1 to 3.
	/// </summary>
	private int rang;
	public GameObject BgImg1;
	public GameObject BgImg2;
	public GameObject BgImg3;
	private void Awake() {
		instance = this;
	}
	private void Start() {
		FadePanel.DOPlayForward();
		// All three scene checks do the same thing, so in any other scene only the fade plays.
		if (SceneManager.GetActiveScene().name == "PlayOne") {
			HomeToPage();
		}
		if (SceneManager.GetActiveScene().name == "garage") {
			HomeToPage();
		}
		if (SceneManager.GetActiveScene().name == "Home") {
			HomeToPage();
		}
	}
	/// <summary>
	/// Runs in LateUpdate so the escape check sees panel states after every Update for this frame.
	/// Any open exit, complete, job or time-out panel blocks the key, and so does the key not being
	/// pressed this frame.
	/// </summary>
	private void LateUpdate() {
		if (PlayManager.instance.ExitPanel.activeInHierarchy || !Input.GetKeyDown(KeyCode.Escape) || PlayManager.instance.CompletePanel.activeInHierarchy || PlayManager.instance.JobPanel.activeInHierarchy || PlayManager.instance.TimeOutPanel.activeInHierarchy) {
			return ;
		}
		// Clears the start popup flag on each press that is not blocked.
		PlayerPrefs.SetInt("Start_popup", 0);
		// In PlayOne the escape key also opens settings, unless they are already open.
		if (SceneManager.GetActiveScene().name == "PlayOne") {
			if (!PlayManager.instance.SettingPanel.activeInHierarchy) {
				GarageToSettings();
			}
		}
		FadeSettingPanel.gameObject.SetActive(true);
		FadeSettingPanel.DOPlayForward();
		foreach (DOTweenAnimation anim in ExitMenu) {
			if (!anim.gameObject.activeInHierarchy) {
				anim.gameObject.SetActive(true);
			}
			anim.DOPlayForward();
		}
		// hasOnComplete is a setting on the component, not a sign that the tween has ended. So
		// this check does not wait for the animation; it only decides whether PlayOne pauses at
		// once.
		if (! FadeSettingPanel.hasOnComplete) {
			return ;
		}
		if (SceneManager.GetActiveScene().name == "PlayOne") {
			Time.timeScale = 0f;
			Debug.Log("unknown read");
		}
	}
	
	public void ExitOnButton() {
		// The int overload excludes the upper bound, so rang is 1, 2 or 3 and exactly one
		// background image stays active.
		rang = Random.Range(1, 4);
		print("rang" + rang);
		if (rang == 1) {
			BgImg1.SetActive(true);
			BgImg2.SetActive(false);
			BgImg3.SetActive(false);
		}
		if (rang == 2) {
			BgImg2.SetActive(true);
			BgImg1.SetActive(false);
			BgImg3.SetActive(false);
		}
		if (rang == 3) {
			BgImg3.SetActive(true);
			BgImg1.SetActive(false);
			BgImg2.SetActive(false);
		}
		// From here on this is the same exit-menu sequence as in LateUpdate, without the escape
		// checks.
		FadeSettingPanel.gameObject.SetActive(true);
		FadeSettingPanel.DOPlayForward();
		foreach (DOTweenAnimation anim in ExitMenu) {
			if (!anim.gameObject.activeInHierarchy) {
				anim.gameObject.SetActive(true);
			}
			anim.DOPlayForward();
		}
		if (! FadeSettingPanel.hasOnComplete) {
			return ;
		}
		if (SceneManager.GetActiveScene().name == "PlayOne") {
			Time.timeScale = 0f;
			Debug.Log("unknown read");
		}
	}
	
	/// <summary>
	/// Restarts every page's tweens from their start, except ExitMenu and the single fade and info
	/// tweens.
	/// </summary>
	public void DoReset() {
		PlayManager.instance.PanelSettings(25);
		foreach (DOTweenAnimation anim in HomePage) {
			anim.DORestart();
		}
		foreach (DOTweenAnimation anim in Store) {
			anim.DORestart();
		}
		foreach (DOTweenAnimation anim in SettingsPage) {
			anim.DORestart();
		}
		foreach (DOTweenAnimation anim in CityMap) {
			anim.DORestart();
		}
		foreach (DOTweenAnimation anim in JobPage) {
			anim.DORestart();
		}
		foreach (DOTweenAnimation anim in JobCompletePage) {
			anim.DORestart();
		}
	}

	public void GarageToStore() {
		PlayManager.instance.PanelSettings(25);
		FadeSettingPanel.gameObject.SetActive(true);
		FadeSettingPanel.DOPlayForward();
		if (!PlayManager.instance.StorePanel.activeInHierarchy) {
			PlayManager.instance.StorePanel.SetActive(true);
		}
		foreach (DOTweenAnimation anim in Store) {
			if (!anim.gameObject.activeInHierarchy) {
				anim.gameObject.SetActive(true);
			}
			// In scenes other than garage and Home the store objects are activated but their
			// tweens are not played.
			if (SceneManager.GetActiveScene().name == "garage") {
				anim.DOPlayForward();
			}
			if (SceneManager.GetActiveScene().name == "Home") {
				anim.DOPlayForward();
			}
		}
		screenNum = 1;
	}

	public void StoreToGarage() {
		PlayManager.instance.PanelSettings(25);
		// Store tweens are played forward here too, not backwards.
		foreach (DOTweenAnimation anim in Store) {
			if (SceneManager.GetActiveScene().name == "garage") {
				anim.DOPlayForward();
			}
			if (SceneManager.GetActiveScene().name == "Home") {
				anim.DOPlayForward();
			}
			if (SceneManager.GetActiveScene().name == "PlayOne") {
				anim.DOPlayForward();
			}
		}
		FadeSettingPanel.DOPlayBackwards();
		// Replaces the PanelSettings(25) call above with a scene-specific value: garage uses 0,
		// Home uses 16 and PlayOne uses 1. Any other scene keeps 25.
		if (SceneManager.GetActiveScene().name == "garage") {
			PlayManager.instance.PanelSettings(0);
		} else if (SceneManager.GetActiveScene().name == "Home") {
			PlayManager.instance.PanelSettings(16);
		} else if (SceneManager.GetActiveScene().name == "PlayOne") {
			PlayManager.instance.PanelSettings(1);
		}
		foreach (DOTweenAnimation anim in HomePage) {
			if (!anim.gameObject.activeInHierarchy) {
				anim.gameObject.SetActive(true);
			}
		}
		// Invoke finds the method by its string name, so renaming DoPalyBackForward breaks the
		// call without a compile error. HomePage must have at least one element, or this line
		// throws.
		Invoke("DoPalyBackForward", HomePage[0].duration);
		screenNum = 0;
	}
	
	 public void OnStoreToGarage()	
	 {
	 	FadeSettingPanel.gameObject.SetActive(false);
	}

	public  void HomeToPage() {
		screenNum = 0;
	}

	public void PageToHome() {
		foreach (DOTweenAnimation anim in HomePage) {
			if (!anim.gameObject.activeInHierarchy) {
				anim.gameObject.SetActive(true);
			}
		}
		FadePanel.gameObject.SetActive(true);
		FadePanel.DOPlayBackwards();
		// hasOnComplete is a configuration flag, so when it is set the fade object is hidden on
		// the same frame the backwards play starts.
		if(FadePanel.hasOnComplete){
			FadePanel.gameObject.SetActive(false);
			}
		
	}

	/// <summary>
	/// Toggles the PlayManager info panel, then always plays the local InfoPanel tween forward.
	/// </summary>
	public void InfoActive() {
		if (PlayManager.instance.InfoPanel.activeInHierarchy) {
			PlayManager.instance.InfoPanel.SetActive(false);
		} else {
			PlayManager.instance.InfoPanel.SetActive(true);
		}
		InfoPanel.DOPlayForward();
		if (! InfoPanel.hasOnComplete) {
			return ;
		}
		if (PlayManager.instance.InfoPanel.activeInHierarchy) {
			PlayManager.instance.InfoPanel.SetActive(true);
		} else {
			PlayManager.instance.InfoPanel.SetActive(false);
		}
	}

	public void GarageToSettings() {
		// Hides every in-play UI object before the settings overlay appears.
		for (int i = 0; i < PlayManager.instance.playUIs.Length; i++) {
			PlayManager.instance.playUIs[i].SetActive(false);
		}
		PlayManager.instance.PauseGame = true;
		FadeSettingPanel.gameObject.SetActive(true);
		FadeSettingPanel.DOPlayForward();
		// The interstitial is requested only when settings are being opened, not when they are
		// already open. In PlayOne it is requested a second time.
		if (!PlayManager.instance.SettingPanel.activeInHierarchy) {
			PlayManager.instance.SettingPanel.SetActive(true);
			CytarenSdk.Instance.ShowInterstitial ();
			if (SceneManager.GetActiveScene().name == "PlayOne") {
				PlayManager.instance.PausePanel.SetActive(true);
				CytarenSdk.Instance.ShowInterstitial();
				// miniMapActive(true) hides the minimap.
				miniMapActive(true);
			}
		}
		foreach (DOTweenAnimation anim in SettingsPage) {
			anim.DOPlayForward();
			if (!anim.gameObject.activeInHierarchy) {
				anim.gameObject.SetActive(true);
			}
			// Pausing happens inside the loop, so it needs at least one settings tween with
			// hasOnComplete set.
			if (SceneManager.GetActiveScene().name == "PlayOne" && anim.hasOnComplete) {
				Debug.Log("Done Pause");
				Time.timeScale = 0f;
				PlayManager.instance.MiniMap.SetActive(false);
			}
		}
		screenNum = 2;
	}
	
	
	public void SettingsToGarage() {
		PlayManager.instance.PauseGame = false;
		// Resumes time at once, before the settings tweens finish rewinding.
		Time.timeScale = 1f;
		foreach (DOTweenAnimation anim in SettingsPage) {
			anim.DOPlayBackwards();
		}
		FadeSettingPanel.DOPlayBackwards();
		// OnSettingsToGarage removes itself from onRewind when it runs, so each call leaves one
		// pending handler.
		if (FadeSettingPanel.onRewind != null) {
			FadeSettingPanel.onRewind.AddListener(OnSettingsToGarage);
		}
		foreach (DOTweenAnimation anim in HomePage) {
			if (!anim.gameObject.activeInHierarchy) {
				anim.gameObject.SetActive(true);
			}
		}
		screenNum = 0;
		Invoke("DoPalyBackForward", HomePage[0].duration);
	}

	private void DoPalyBackForward() {
		if (SceneManager.GetActiveScene().name == "Home") {
			return ;
		}
		if (SceneManager.GetActiveScene().name == "PlayOne") {
			return ;
		}
	}

	public void OnSettingsToGarage() {
		FadeSettingPanel.gameObject.SetActive(false);
		if (SceneManager.GetActiveScene().name == "PlayOne") {
			PlayManager.instance.PausePanel.SetActive(false);
		}
		FadeSettingPanel.onRewind.RemoveListener(OnSettingsToGarage);
	}
	
	public void GarageToCityMap() {
		PlayManager.instance.ShowCityMapPanel();
		FadePanel.gameObject.SetActive(true);
		// Rewinding first makes the fade replay from its start even if it finished in an earlier
		// transition.
		FadePanel.tween.Rewind();
		FadePanel.DOPlayForward();
		// One-shot listener: OnGarageToCityMapFinished hides the fade and removes itself when the
		// tween completes.
		FadePanel.onComplete.AddListener(OnGarageToCityMapFinished);
		foreach (DOTweenAnimation anim in CityMap) {
			if (!anim.gameObject.activeInHierarchy) {
				anim.gameObject.SetActive(true);
			}
			anim.DOPlayForward();
		}
		screenNum = 3;
	}

	public void OnGarageToCityMapFinished() {
		FadePanel.gameObject.SetActive(false);
		FadePanel.onComplete.RemoveListener(OnGarageToCityMapFinished);
	}
	
	/// <summary>
	/// Unlike CityMapToGarage, this adds no completion listener and leaves screenNum and
	/// CityMapPanel unchanged. OnMapToGarage does that hiding when something calls it.
	/// </summary>
	public void MapToGarage() {
		foreach (DOTweenAnimation anim in CityMap) {
			anim.DOPlayBackwards();
		}
		FadePanel.gameObject.SetActive(true);
		FadePanel.DOPlayForward();
		foreach (DOTweenAnimation anim in Store) {
			anim.DOPlayForward();
		}
	}

	public void OnMapToGarage()	{
		FadePanel.gameObject.SetActive(false);
		PlayManager.instance.CityMapPanel.SetActive(false);
	}
	 
	
	public void CityMapToGarage() {
		foreach (DOTweenAnimation anim in CityMap) {
			anim.DOPlayBackwards();
		}
		FadePanel.gameObject.SetActive(true);
		FadePanel.tween.Rewind();
		FadePanel.DOPlayForward();
		// Removed again by OnCityMapToGarageFinished. Calling this twice before the fade completes
		// registers the same handler twice.
		FadePanel.onComplete.AddListener(OnCityMapToGarageFinished);
		foreach (DOTweenAnimation anim in HomePage) {
			if (!anim.gameObject.activeInHierarchy) {
				anim.gameObject.SetActive(true);
			}
		}
		screenNum = 0;
		// The city map panel is hidden right away, while its tweens have only begun playing
		// backwards.
		PlayManager.instance.CityMapPanel.SetActive(false);
	}

	public void OnCityMapToGarageFinished() {
		FadePanel.gameObject.SetActive(false);
		FadePanel.onComplete.RemoveListener(OnCityMapToGarageFinished);
	}
	
	public void GameToJobPage() {
		PlayManager.instance.JobPanel.SetActive(true);
		foreach (DOTweenAnimation anim in JobPage) {
			anim.DOPlayForward();
		}
		screenNum = 4;
	}

	public void JobPageToGame() {
		// Steering is turned back on only when ControlsSet is 1; otherwise SteeringGet keeps its
		// current value.
		if (PlayerPrefs.GetInt("ControlsSet") == 1) {
			PlayManager.instance.SteeringGet = true;
		}
		foreach (DOTweenAnimation anim in JobPage) {
			anim.DOPlayBackwards();
		}
		PlayManager.instance.JobPanel.SetActive(false);
		PlayManager.instance.PlayPanel.SetActive(true);
		PlayManager.instance.MinMapObj.SetActive(true);
		screenNum = 0;
	}

	public void CompleteJob() {
		// Two separate ad calls run on each job completion, one through chart_Ads and one through
		// CytarenSdk.
		chart_Ads.chart_AdsInstance.ShowAds();
		// Disables steering while the complete panel is shown; CompleteToGame may turn it back on.
		PlayManager.instance.SteeringGet = false;
		PlayManager.instance.CompletePanel.SetActive(true);
		CytarenSdk.Instance.ShowInterstitial();
		foreach (DOTweenAnimation anim in JobCompletePage) {
			anim.DOPlayForward();
		}
		screenNum = 5;
	}
	
	public void CompleteToGame() {
		if (PlayerPrefs.GetInt("ControlsSet") == 1) {
			PlayManager.instance.SteeringGet = true;
		}
		PlayManager.instance.CompletePanel.SetActive(false);
		foreach (DOTweenAnimation anim in JobCompletePage) {
			anim.DOPlayBackwards();
		}
		PlayManager.instance.PlayPanel.SetActive(true);
		PlayManager.instance.MinMapObj.SetActive(true);
		foreach (DOTweenAnimation anim in HomePage) {
			anim.gameObject.SetActive(true);
		}
		screenNum = 0;
	}

	/// <summary>
	/// The parameter is inverted: true hides the minimap and false shows it.
	/// </summary>
	public void miniMapActive(bool Active) {
		if (Active) {
			PlayManager.instance.MiniMap.SetActive(false);
		} else {
			PlayManager.instance.MiniMap.SetActive(true);
		}
	}

	public void OnCompletePause() {
		// Toggles between paused and normal speed. Any scale other than 0, for example 0.5, is set
		// to 0.
		if (Time.timeScale == 0f) {
			Time.timeScale = 1f;
		} else {
			Time.timeScale = 0f;
		}
	}
}
