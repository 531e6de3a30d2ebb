/*
 * Pauses over the previous state's view: init borrows that state's camera and, if it has one, its
 * screen, then stops time and sets the music pitch to 0. clear hides the pause UI and the borrowed
 * camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class pauseState : State {

	public State inGameState;
	public State startMenuState;

	private void Awake()
	{
		listNextStates = new Dictionary<string, State>();
		listNextStates.Add("InGame", inGameState);
		listNextStates.Add("StartMenu", startMenuState);
		stateName = "Pause";
	}

	
	public override void init()
	{
		UIState.gameObject.SetActive(true);
		// This relies on nextState having set previousState before it calls init.
		stateCamera = StateManager.instance.previousState.stateCamera;
		stateCamera.gameObject.SetActive(true);
		if(StateManager.instance.previousState.stateScreen != null) {
			stateScreen = StateManager.instance.previousState.stateScreen;
			stateScreen.SetActive(true);
		}
		Time.timeScale = 0f;

		musicManager.instance.setPitch(0f); 
	}
	
	public override void clear()
	{
		UIState.gameObject.SetActive(false);
		stateCamera.gameObject.SetActive(false);
		if(stateScreen != null) {
			stateScreen.SetActive(true);
		}
	}
}
