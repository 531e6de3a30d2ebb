/*
 * Pushes a Ball-tagged object that hits the platform, with a force that shrinks on each hit since
 * the platform was last enabled.
 */
using UnityEngine;

public class PlatformDash : MonoBehaviour
{
	public int dashPowerX;
	public int dashPowerY;
	public bool forceDirectionX;
	public bool forceDirectionY;

	private int numberOfDashes;
	public bool oneTimeOnly;

	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.CompareTag("Ball"))
		{
			numberOfDashes++;
			if(!forceDirectionX)
			{
				coll.rigidbody.AddForce(new Vector2(Mathf.Sign(coll.rigidbody.velocity.x) * dashPowerX / numberOfDashes, 0));
			}
			else
			{
				// Both operands are int, so this is integer division: dashPowerX 100 on the third
				// dash gives 33, not 33.3.
				coll.rigidbody.AddForce(new Vector2(dashPowerX / numberOfDashes, 0));
			}

			if (!forceDirectionY)
			{
				coll.rigidbody.AddForce(new Vector2(0, Mathf.Sign(coll.rigidbody.velocity.y) * dashPowerY / numberOfDashes));
			}
			else
			{
				coll.rigidbody.AddForce(new Vector2(0, dashPowerY / numberOfDashes));
			}
		}
	}



	private void OnEnable()
	{
		numberOfDashes = 0;
	}
}
