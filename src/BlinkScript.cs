/*
 * Builds the two-colour table that BlinkManager alternates between: the sprite's current colour,
 * then the same colour made fully transparent.
 */
using UnityEngine;

public class BlinkScript : MonoBehaviour {

    private SpriteRenderer spriteRenderer;

    public Color[] colorArray; 

    private void Awake()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

        // Replaces any array set in the inspector, so after Awake the length is always two and
        // index 0 holds the starting colour.
        colorArray = new Color[2];
        colorArray[0] = spriteRenderer.color;
        colorArray[1] = spriteRenderer.color;
        colorArray[1].a = 0;

    }
	
}
