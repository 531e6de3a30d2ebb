/*
 * Sets Time.timeScale every frame. It is 0 during an ad. In playable states it is 0.15 until the
 * ball collides, then 1 minus the ball's dangerLevel, never below minTimeScale, with the music
 * pitch following. In any other state it is that state's own timeScale.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
	public float minTimeScale;
	public musicManager music;

	static private TimeManager timeManagerInstance;

	public bool adPlaying;

	//the singleton TimeManager is instantiate on first use
	static public TimeManager instance {
		get {
			if(timeManagerInstance == null)
				timeManagerInstance = FindObjectOfType<TimeManager> ();
			return timeManagerInstance;
		}
	}
	
	private TimeManager() {}

	void Update() {

		if(!adPlaying)
		{

			if(StateManager.instance.currentState.isPlayable)
			{
				Ball ball = StateManager.instance.currentState.stateBall.GetComponent<Ball>();
				if(ball.hasCollided)
				{
					// Example: a dangerLevel of 0.7 gives 0.3, and with minTimeScale at 0.4 the
					// clamp raises it to 0.4.
					Time.timeScale = (1 - ball.dangerLevel);
					if(Time.timeScale < minTimeScale)
						Time.timeScale = minTimeScale;
					
					// The pitch is changed only in this branch, and through musicManager.instance
					// rather than the music field.
					musicManager.instance.setPitch(Time.timeScale);
				}else{
					Time.timeScale = 0.15f;
				}
				
			}else{
				Time.timeScale = StateManager.instance.currentState.timeScale;
			}
		}else{
			Time.timeScale = 0;
		}
	}
}
