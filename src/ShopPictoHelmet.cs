/*
 * Hides this pictogram while its helmet is locked (level -1) and shows it otherwise, checked on
 * enable.
 */
using UnityEngine;

public class ShopPictoHelmet : MonoBehaviour
{
    public Helmet helmet;

    void OnEnable()
    {
        if (helmet.level == -1)
        {
            GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            GetComponent<SpriteRenderer>().enabled = true;
        }
    }

}
