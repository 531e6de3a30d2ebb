/*
 * Destroys its own object once its accumulated scaled time passes timeToLive, so the timer stops
 * while paused.
 */
using UnityEngine;

public class destroyAfterXSeconds : MonoBehaviour
{

    public float timeToLive;
    private float timeElapsed;

    void Update()
    {
        timeElapsed += Time.deltaTime;

        if (timeElapsed > timeToLive)
        {
            Destroy(gameObject);
        }
    }
}
