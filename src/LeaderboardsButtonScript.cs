/*
 * Gives a mesh button press feedback: pointer down plays the menu sound and dims the material to a
 * grey tint, and pointer up restores white and asks LeaderBoardsManager to show the leaderboards.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LeaderboardsButtonScript : MonoBehaviour,IPointerDownHandler, IPointerUpHandler {

	public MeshRenderer mesh;
	private Color tintedColor = new Color(200f/255f,200f/255f,200f/255f,1f);
	private Color regularColor = new Color(1f,1f,1f,1f);

	public void OnPointerDown(PointerEventData eventData)
	{
		SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["menu"]);
		mesh.material.color = tintedColor;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		mesh.material.color = regularColor;
		displayLeaderboards();
	}
	
	public void displayLeaderboards()
	{
		LeaderBoardsManager.instance.displayLeaderBoards();
	}
}
