/*
 * Pins the object at a screen fraction in world space through the current state's camera, and
 * recomputes the spot whenever the screen size changes.
 */
using UnityEngine;

public class AnchorScript : MonoBehaviour {

	/// <summary>
	/// Fractions of the screen size, so (1, 0) maps to the bottom-right corner.
	/// </summary>
	public Vector2 position;

	private Vector3 anchorPosition;

	private int screenW;
	private int screenH;

	void Start ()
	{
		resetPos();
	}

	void Update()
	{
		if(Screen.height != screenH || Screen.width != screenW) {
			resetPos();
		}
	}

	void resetPos()
	{
		screenW = Screen.width;
		screenH = Screen.height;
		anchorPosition = StateManager.instance.currentState.stateCamera.ScreenToWorldPoint(new Vector3(position.x*Screen.width, position.y*Screen.height, 0));
		anchorPosition.z = -1f;
		transform.position = anchorPosition;
	}
}
