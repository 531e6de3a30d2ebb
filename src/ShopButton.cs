/*
 * Opens the shop from a sprite button: pointer down plays the menu sound and tints the sprite, and
 * pointer up switches to the Shop state and restores the color. The sprite is optional, and a null
 * targetSprite only skips the tinting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShopButton : MonoBehaviour,IPointerDownHandler, IPointerUpHandler {
	
	public SpriteRenderer targetSprite;
	private Color tintedColor = new Color(200f/255f,200f/255f,200f/255f,1f);
	private Color regularColor = new Color(1f,1f,1f,1f);
	
	public void OnPointerUp(PointerEventData eventData)
	{
		toCharacterSelect();
		if(targetSprite != null) {
			targetSprite.color = regularColor;
		}
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		SoundManager.audioSource.PlayOneShot(SoundManager.soundEffects["menu"]);
		if(targetSprite != null) {
			targetSprite.color = tintedColor;
		}
	}
	
	public void toCharacterSelect()
	{
		StateManager.instance.nextState("Shop");
	}
}
