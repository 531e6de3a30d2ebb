/*
 * Sets the saved HighScore preference back to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ResetHighscoreButtonScript : MonoBehaviour {

	public void resetHighscore()
	{
		PlayerPrefs.SetFloat("HighScore", 0f);
	}
}
