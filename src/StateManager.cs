/*
 * A state machine: each State maps target names to states, and nextState clears the current state,
 * looks the name up in that map and inits the result, keeping the state it left in previousState.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class State : MonoBehaviour
{
	public Dictionary<string, State> listNextStates;
	public string stateName;
	public Camera stateCamera;
	public GameObject UIState;
	public GameObject stateScreen;
	public bool isPlayable;
	public GameObject stateBall;
	public float timeScale;
	
	public abstract void init();
	public abstract void clear();
	
	public State getNextState(string name)
	{
		return listNextStates[name];
	}
}


public class StateManager : MonoBehaviour
{
	private static StateManager StateManagerInstance = null;
	
	public State currentState;
	public State previousState;

	private StateManager()
	{
	}
	
	public static StateManager instance
	{
		get
		{
			if (StateManagerInstance == null)
			{
				StateManagerInstance = FindObjectOfType<StateManager>();
			}
			return StateManagerInstance;
		}
	}
	
	private void Awake()
	{
		currentState.init();
	}
	
	public void nextState(string name)
	{
		previousState = currentState;
		
		currentState.clear();
		// A name missing from the current state's map throws KeyNotFoundException after clear has
		// already run.
		currentState = currentState.getNextState(name);
		currentState.init();
	}
}
