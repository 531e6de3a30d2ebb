/*
 * Flashes a set of sprites between two colours taken from each object's BlinkScript, timed with
 * unscaled time so the flashing continues while the time scale is zero. startBlink and stopBlink
 * only flip a flag that Update polls, and stopBlink also puts every sprite back on its first
 * colour.
 */
using UnityEngine;

public class BlinkManager : MonoBehaviour {

    private float blinkTime;
    private float blinkTimeElapsed;
    /// <summary>
    /// Index into each colorArray, alternating 0, 1, 0, ... on every switch.
    /// </summary>
    private int state;

    private bool isBlinking;
        
    public GameObject[] objectsToBlink;

    private void Awake(){
        blinkTime = 0.15f;
    }

	private void Update () {
        if (isBlinking){
            blinkTimeElapsed += Time.unscaledDeltaTime;

            // At about 60 frames per second the 0.15 s threshold is passed on the tenth frame. The
            // counter then restarts from zero instead of keeping the leftover time.
            if (blinkTimeElapsed > blinkTime){
                blinkTimeElapsed = 0;
                for (int i = 0; i < objectsToBlink.Length; ++i){
                    GameObject objectToAffect = objectsToBlink[i];
                    // Each element needs a BlinkScript and a SpriteRenderer, and arrays shorter
                    // than two are skipped because state can reach index 1.
                    if (objectToAffect.GetComponent<BlinkScript>().colorArray.Length >= 2){
                        objectToAffect.GetComponent<SpriteRenderer>().color = objectToAffect.GetComponent<BlinkScript>().colorArray[state];
                    }
                }

                state = (state + 1) % 2;
            }

            
        }
	}
    
    public void startBlink(){
        isBlinking = true;
    }

    public void stopBlink(){
        isBlinking = false;

        //switch back to the initial color
        for (int i = 0; i < objectsToBlink.Length; ++i){
            GameObject objectToAffect = objectsToBlink[i];
            if (objectToAffect.GetComponent<BlinkScript>().colorArray.Length >= 2){
                objectToAffect.GetComponent<SpriteRenderer>().color = objectToAffect.GetComponent<BlinkScript>().colorArray[0];
            }
        }

    }
}
