/*
 * The game-over state: init freezes time, records score statistics in PlayerPrefs and runs the
 * end-of-run achievements, and when the run earned money it animates that money into the bank
 * after 1.5 seconds. clear shows and reloads interstitial ads, banks the run money, hides its UI
 * and camera, and resets the helmet and the character.
 */
using UnityEngine;
using System.Collections.Generic;

public class gameOverState : State {

	private void Awake()
	{
		listNextStates = new Dictionary<string, State>();
		listNextStates.Add("Settings", settingsState);
		listNextStates.Add("InGame", inGameState);
		listNextStates.Add("StartMenu", startMenuState);
		listNextStates.Add("Shop", shopState);
		stateName = "GameOver";
	}

	public State settingsState;
	public State inGameState;
	public State startMenuState;
	public State shopState;
	
	public override void init()
	{
		UIState.gameObject.SetActive(true);
		stateCamera.gameObject.SetActive(true);
		Time.timeScale = 0f;
		ScoreManager.instance.setBestMarkerAtPositionX(ScoreManager.instance.getHighScore());
		// The total distance adds up the score of each run that reaches game over.
		PlayerPrefs.SetFloat("TotalDistance", PlayerPrefs.GetFloat("TotalDistance")+ScoreManager.instance.getScore());

		// The saved high score only ever rises; with 120 saved, a run high score of 95 leaves it
		// at 120.
		if(ScoreManager.instance.getHighScore() > PlayerPrefs.GetFloat("HighScore")) {
			PlayerPrefs.SetFloat("HighScore", ScoreManager.instance.getHighScore());
		}
		AchievementsManager.instance.manageGameOverAchievements();
		AchievementsManager.instance.runTimeInSeconds = 0f;		

		if(MoneyManager.instance.runMoney > 0) {
			MoneyManager.instance.inGameDisplayBankCount.playOpenAnim();
			Invoker.InvokeDelayed(MoneyManager.instance.startMoneyTransferCoroutine, 1.5f);
		}

		musicManager.instance.setPitch(1f); 
	}
	
	public override void clear()
	{

		AdsManager.instance.displayInterstitialAds();
		AdsManager.instance.loadInterstitialAds();
		MoneyManager.instance.transferRunToBankMoneyTotal();
		UIState.gameObject.SetActive(false);
		stateCamera.gameObject.SetActive(false);
		HelmetManager.instance.currentHelmet.reset();
		CharacterManager.instance.replaceCurrentCharacter( CharacterManager.instance.inGameCurrentBall );
		CharacterManager.instance.inGameCurrentBallInstance.SetActive(false);
	}
}
