/*
 * The playing state: init logs the screen to analytics and shows the UI and the current ball, and
 * for a ball that has not yet collided it starts a fresh run. clear marks the run as stopped and
 * hides the UI and camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class inGameState : State {

	private void Awake()
	{
		listNextStates = new Dictionary<string, State>();
		listNextStates.Add("Pause", pauseState);
		listNextStates.Add("GameOver", gameOverState);
		listNextStates.Add("StartMenu", startMenuState);
		stateName = "InGame";
	}
	
	public State pauseState;
	public State gameOverState;
	public State startMenuState;
	public GoogleAnalyticsV3 googleAnalytics;
	public TutoAnimManager tutoAnimManager;
	

	public override void init()
	{
		googleAnalytics.LogScreen(stateName);
		googleAnalytics.DispatchHits();
		
		UIState.gameObject.SetActive(true);
		stateBall = CharacterManager.instance.inGameCurrentBallInstance;
		stateBall.SetActive(true);
		// A fresh run happens only while the ball has not collided: the score is reset, time is
		// slowed to 0.15, the world goes back to Forrest, and the helmet and damage tracking are
		// reset. Otherwise the run's values are kept.
		if(!stateBall.GetComponent<Ball>().hasCollided) {
			ScoreManager.instance.setScore(0f);
			Time.timeScale = 0.15f;
			musicManager.instance.setPitch(1f); 
			WorldManager.instance.reset();
			WorldManager.instance.nextWorld("Forrest");
			HelmetManager.instance.currentHelmet.reset();

			AchievementsManager.instance.noDamageTaken = true;
			AchievementsManager.instance.runTimeInSeconds = 0f;
			
		}
		stateCamera.gameObject.SetActive(true);
		AchievementsManager.instance.runHasStarted = true;

	}
	
	public override void clear()
	{
		AchievementsManager.instance.runHasStarted = false;
		UIState.gameObject.SetActive(false);
		stateCamera.gameObject.SetActive(false);
	}
}
