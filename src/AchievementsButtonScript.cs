/*
 * Gives a mesh button press feedback: pointer down plays the menu sound and dims the material to a
 * grey tint, and pointer up restores white and opens the achievements display through
 * AchievementsManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AchievementsButtonScript : MonoBehaviour,IPointerDownHandler, IPointerUpHandler {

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
		displayAchievements();
	}
	
	public void displayAchievements()
	{
		AchievementsManager.instance.displayAchievements();
	}
}
