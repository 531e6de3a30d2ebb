/*
 * A press-tinted mesh button: it plays the menu sound on pointer down and, on release, restores
 * the color and starts the pro version purchase through OpenIABInterface.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InAppButtonScript : MonoBehaviour,IPointerDownHandler, IPointerUpHandler {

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
		OpenIABInterface.instance.BuyProVersion();
	}
}
