/*
 * Spawns a tutorial animation 15 units left of the ball the first time the ball moves left, and
 * destroys it once the ball moves right again. Disabling the component lets it spawn again.
 */
using UnityEngine;

public class TutoAnimManager : MonoBehaviour
{
	private Animator swipeAnimator;
	private bool isPlaying;
	public GameObject tutoAnimPrefab;
	private GameObject tutoAnimPrefabInstance;
	private bool hasSpawned;

	public Ball ball;



	void Update()
	{
		// hasSpawned limits spawning to once per enable, while the teardown check below runs every
		// frame.
		if (!hasSpawned)
		{
			if (ball == null)
			{
				ball = CharacterManager.instance.inGameCurrentBallInstance.GetComponent<Ball>();
			}
			else if (!isPlaying)
			{
				if (ball.rigidbody2D.velocity.x < 0)
				{
					Vector3 pos = ball.transform.position;
					pos.x -= 15;
					pos.z = -2;
					tutoAnimPrefabInstance = (GameObject)Instantiate(tutoAnimPrefab, pos, Quaternion.identity);
					hasSpawned = true;
					isPlaying = true;
				}
			}
		}

		if ((ball.rigidbody2D.velocity.x > 0) && isPlaying)
		{
			isPlaying = false;
			DestroyObject(tutoAnimPrefabInstance);
		}
	}



	void OnDisable()
	{
		hasSpawned = false;
	}
}
