/*
 * Turns a mesh button into a share action: pointer down plays the menu sound and tints the mesh,
 * and pointer up restores the color and opens the Facebook feed dialog in the browser with a store
 * link, title, caption, description, picture and redirect address.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FacebookButtonScript : MonoBehaviour,IPointerDownHandler, IPointerUpHandler {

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

		string link = "https://play.google.com/store/apps/details?id=com.obvimex.bounceordie&hl=fr";
		
		ShareToFacebook(link,
		                "Bounce or Die!",
		                "BoD",
		                "Play now on Android and iOS!",
		                "https://s3-eu-west-1.amazonaws.com/com.obvimex.bod/icon-final-red-512x512.png",
		                "http://www.facebook.com/"
		                );
	}


	
	private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
	private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
	
	    private void ShareToFacebook(string linkParameter, 
	                             string nameParameter, 
	                             string captionParameter, 
	                             string descriptionParameter, 
	                             string pictureParameter, 
	                             string redirectParameter
	                             
	                             )
	{
	Application.OpenURL("http://www.facebook.com/dialog/feed?app_id=" + FACEBOOK_APP_ID
	+ "&link=" + WWW.EscapeURL(linkParameter) 
	+ "&name=" + WWW.EscapeURL(nameParameter) + "&caption=" 
	+ WWW.EscapeURL(captionParameter) + "&description=" + 
	WWW.EscapeURL(descriptionParameter) + "&picture=" + 
	WWW.EscapeURL(pictureParameter) + "&redirect_uri=" + 
	WWW.EscapeURL(redirectParameter));
	}
}
