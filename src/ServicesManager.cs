/*
 * Sets up platform services at start: shader warmup, a target of 45 frames per second, a Google
 * Play Games sign-in whose result lands in isAuthenticated, and a Google Analytics session. Update
 * also handles the Escape key, quitting from the start menu and returning to it from any state
 * other than InGame.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using System;


public class ServicesManager : MonoBehaviour
{
	private static ServicesManager servicesManagerInstance = null;

	public GoogleAnalyticsV3 googleAnalytics;

	public bool isAuthenticated = false;
	public GameObject logPopup;

	private ServicesManager()
	{
	}
	
	/// <summary>
	/// Finds the scene's ServicesManager on first access and caches it for later calls.
	/// </summary>
	public static ServicesManager instance
	{
		get
		{
			if (servicesManagerInstance == null)
			{
				servicesManagerInstance = FindObjectOfType<ServicesManager>();
			}
			return servicesManagerInstance;
		}
	}

	void Start ()
	{
		Shader.WarmupAllShaders();
		Application.targetFrameRate = 45;
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool s) => {
			isAuthenticated = s;
		});
		googleAnalytics.StartSession();
	}


	public void Authenticate()
	{
		if(!isAuthenticated) {
			PlayGamesPlatform.Activate();
			Social.localUser.Authenticate((bool s) => {
				isAuthenticated = s;
			});
		}
	}
	
	private float timeElapsed = 0f;
	private float minTimeBetweenClicks = 1f;
	void Update()
	{
		// Unscaled time keeps the one-second repeat guard running even while timeScale is 0 in
		// pause or game over.
		timeElapsed += Time.unscaledDeltaTime;
		if(Input.GetKey(KeyCode.Escape) && timeElapsed > minTimeBetweenClicks) {
			timeElapsed = 0f;
			if(StateManager.instance.currentState.stateName == "StartMenu") {
				Application.Quit();
				return;
			}

			if(StateManager.instance.currentState.stateName != "InGame") {
				CharacterManager.instance.replaceCurrentCharacter( CharacterManager.instance.inGameCurrentBall );
				CharacterManager.instance.inGameCurrentBallInstance.SetActive(false);
				PlatformsManager.instance.reset();
				
				StateManager.instance.nextState("StartMenu");
			}
		}
	}
}
