/*
 * Holds the current and best scores for other scripts through the instance property, which is
 * found on first use. Awake loads the best score from PlayerPrefs "HighScore" and places
 * bestMarker using that score as its x coordinate.
 */
using UnityEngine;


public class ScoreManager : MonoBehaviour
{
static private ScoreManager scoreManagerInstance;

	private float currentScore;

	private float highScore;

	public bool isNewHighscore;

	public GameObject bestMarker;

	static public ScoreManager instance {
		get {
			if(scoreManagerInstance == null)
				scoreManagerInstance = FindObjectOfType<ScoreManager> ();
			return scoreManagerInstance;
		}
	}

	private ScoreManager() {}
	
	public void setScore(float newScore){
		currentScore = newScore;
	}
	
	public float getScore(){
		return currentScore;
	}

	public void setHighScore(float newScore){
		highScore = newScore;
		// Any call marks the score as a new high score, and nothing in this class clears the flag.
		isNewHighscore = true;
	}
	public float getHighScore(){
		return highScore;
	}

	public void setBestMarkerAtPositionX(float x){
		// A high score of 0, which is also the result when nothing is saved, leaves the marker in
		// whatever state the scene gave it.
		if(getHighScore()!=0){
			bestMarker.SetActive(true);
			Vector3 bmPos = bestMarker.transform.position;			
			bmPos.x = (x);
			bestMarker.transform.position = bmPos;
		}
	}

	void Awake(){

		highScore = PlayerPrefs.GetFloat ("HighScore");
		// The score is used directly as a world x position; a high score of 42.5 puts the marker
		// at x 42.5.
		setBestMarkerAtPositionX(getHighScore());

	}
}
