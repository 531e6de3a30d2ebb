/*
 * The shop state: init logs the screen to analytics, shows its UI, camera and screen, lowers the
 * raycast-blocking background, resets the helmet and its new flag, plays the menu sound, and
 * restores normal time and music pitch. clear hides the UI, screen and camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class shopState : State {

	private void Awake()
	{
		listNextStates = new Dictionary<string, State>();
		listNextStates.Add("StartMenu", startMenuState);
		listNextStates.Add("InGame", inGameState);
		listNextStates.Add("GameOver", gameOverState);
		stateName = "Shop";
	}

	public State startMenuState;
	public State gameOverState;
	public State inGameState;
	public GameObject preventRaycastBackground;
	public GoogleAnalyticsV3 googleAnalytics;

	public override void init()
	{
		googleAnalytics.LogScreen(stateName);
		googleAnalytics.DispatchHits();
		
		UIState.gameObject.SetActive(true);
		stateCamera.gameObject.SetActive(true);
		stateScreen.SetActive(true);
		preventRaycastBackground.SetActive(false);
		HelmetManager.instance.currentHelmet.reset();
		HelmetManager.instance.globalIsNewHelmet = false;
		SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["menu"]);
		// Time runs at normal speed again because the game-over state leaves timeScale at 0.
		Time.timeScale = 1f; 
		musicManager.instance.setPitch(1f); 
		AchievementsManager.instance.runTimeInSeconds = 0f;
	}
	
	public override void clear()
	{
		UIState.gameObject.SetActive(false);
		stateScreen.SetActive(false);
		stateCamera.gameObject.SetActive(false);
	}
}
