using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Settings screen, reached from game over; closing it starts a new run.
/// </summary>
public class settingsState : State {

	public State inGameState;
	public State startMenuState;

	private void Awake()
	{
		listNextStates = new Dictionary<string, State>();
		listNextStates.Add("InGame", inGameState);
		listNextStates.Add("StartMenu", startMenuState);
		stateName = "Settings";
	}

	public override void init()
	{
		UIState.gameObject.SetActive(true);
		stateCamera.gameObject.SetActive(true);
	}

	public override void clear()
	{
		UIState.gameObject.SetActive(false);
		stateCamera.gameObject.SetActive(false);
	}
}
