/*
 * Shows the startup popup on the first Start in a run and otherwise hides the splash screen at
 * once. Button handlers set a static flag that Update reads to reverse the popup.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Advertisements;

public class StartPromp : MonoBehaviour {

	public TweenPosition start_popup;

	public static bool startup;
	/// <summary>
	/// Static, so it carries over scene reloads.
	/// </summary>
	public static bool startupAdShown = false;
	public GameObject splashScreen;
	private float timer = 10f;

	// Use this for initialization
	void Start () 
	{
		if (!startupAdShown)
		{
			start_popup.PlayForward ();
			startupAdShown = true;
		}
		else
		{
			splashScreen.SetActive (false);
		}
		startup = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (startup) 
		{
			start_popup.PlayReverse ();
			startup = false;
		}

		if (timer >= 0f) 
		{
			timer = timer - Time.deltaTime;
		}
		
		// Runs every 10 seconds, as the timer restarts.
		if (timer <= 0f) 
		{
			splashScreen.SetActive (false);
			timer = 10f;
		}
		
	}

	public void Nothanks()
	{
		startup = true;

	}
	public void Yes_sure()
	{
		startup = true;
		// Only this choice records acceptance.
		PlayerPrefs.SetInt ("startupoffer", 1);
	}
}
