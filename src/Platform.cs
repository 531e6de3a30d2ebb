/*
 * Turns off this platform's collider while it sits above the top of the current state camera's
 * screen, and deactivates destructible platforms hit by a Ball-tagged object.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
	public bool isDestructible;



	void Awake()
	{

	}



	void Update()
	{
		if (StateManager.instance.currentState.stateCamera.WorldToScreenPoint(transform.position).y > Screen.height)
		{
			collider2D.enabled = false;
		}
		else
		{
			collider2D.enabled = true;
		}
	}



	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.CompareTag("Ball"))
		{
			if (isDestructible)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
