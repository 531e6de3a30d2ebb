/*
 * The start menu state: init logs analytics, checks the network and in-app billing, shows its
 * screen, UI and camera, restores normal time and retries sign-in a limited number of times. clear
 * resets the start screen before hiding it.
 */
using UnityEngine;
using System.Collections.Generic;

public class startMenuState : State {
	
	public State inGameState;
	public State shopState;
	public GameObject preventRaycastBackground;
	public GoogleAnalyticsV3 googleAnalytics;

	private void Awake()
	{
		listNextStates = new Dictionary<string, State>();
		listNextStates.Add("InGame", inGameState);
		listNextStates.Add("Shop", shopState);
		stateName = "StartMenu";
	}

	private int currentTestAuthenticated = 0;
	private int maxTestAuthenticated = 2;
	
	public override void init()
	{

		googleAnalytics.LogScreen(stateName);
		googleAnalytics.DispatchHits();

		NetworkInterface.instance.CheckConnectionIfNeeded();
		OpenIABInterface.instance.Init();

		stateScreen.SetActive(true);
		UIState.gameObject.SetActive(true);
		stateCamera.gameObject.SetActive(true);
		preventRaycastBackground.SetActive(false);
		Time.timeScale = 1f;

		// Sign-in is attempted on at most the first two entries into the menu, and Authenticate
		// itself does nothing once the user is signed in.
		if (currentTestAuthenticated < maxTestAuthenticated)
		{
			ServicesManager.instance.Authenticate();	
			currentTestAuthenticated++;
		}

		musicManager.instance.setPitch(1f); 
		AchievementsManager.instance.runTimeInSeconds = 0f;
	}
	
	public override void clear()
	{
		stateScreen.GetComponent<StartScreenScript>().reset();
		stateScreen.SetActive(false);
		UIState.gameObject.SetActive(false);
		stateCamera.gameObject.SetActive(false);
	}
}
