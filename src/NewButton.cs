/*
 * Shows or hides a "new" marker on either a UI Image or a SpriteRenderer, chosen by isImage. With
 * isOnButton set, it reflects HelmetManager's globalIsNewHelmet once when enabled. Otherwise it
 * follows one helmet's isNewHelmet, refreshes whenever that flag changes, and clears the flag when
 * disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewButton : MonoBehaviour
{

    public bool isOnButton;
    public bool isImage;

    public Helmet helmet;
    bool oldIsNewHelmet;

    void OnEnable()
    {

        if (isOnButton)
        {
            enableButton(HelmetManager.instance.globalIsNewHelmet);
        }
        else
        {
            enableButton(helmet.isNewHelmet);
            oldIsNewHelmet = helmet.isNewHelmet;
        }
    }

    public void enableButton(bool s)
    {
        if (isImage)
        {
            GetComponent<Image>().enabled = s;
        }
        else
        {
            GetComponent<SpriteRenderer>().enabled = s;
        }
    }


    void OnDisable()
    {
        if (!isOnButton)
        {
            helmet.isNewHelmet = false;
        }
    }

    void Update()
    {
        if (!isOnButton)
        {
            if (helmet.isNewHelmet != oldIsNewHelmet)
            {
                enableButton(helmet.isNewHelmet);
                oldIsNewHelmet = helmet.isNewHelmet;
            }
        }
    }

}
