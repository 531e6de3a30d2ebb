/*
 * Shows the highlight sprite only for the helmet HelmetManager has selected, checking every frame,
 * and hides it while the forge animation is playing.
 */
using UnityEngine;

public class HelmetHighlight : MonoBehaviour
{
    public Helmet helmet;
    public GameObject highlightSprite;

    public ForgeAnimManager forgeAnimManager;

    // Quand on popop, activer gameobject.
    void OnEnable()
    {
        // OnEnable only switches the highlight on, without checking the forge animation; Update
        // applies the full rule.
        if (helmet == HelmetManager.instance.currentHelmet)
        {
            highlightSprite.SetActive(true);
        }
    }

    void Update()
    {
        if (forgeAnimManager.isPlaying == false)
        {
            if (helmet == HelmetManager.instance.currentHelmet)
            {
                highlightSprite.SetActive(true);
            }
            else
            {
                highlightSprite.SetActive(false);
            }
        }
        else
        {
            highlightSprite.SetActive(false);
        }
    }


}
