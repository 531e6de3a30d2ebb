/*
 * Sets one helmet's shop image from its level each time the object is enabled. levelM1Sprite is
 * used for the locked level -1 and for any value outside -1 to 4. A linked shadow ShopHelmet is
 * refreshed as well, using its own helmet's level.
 */
using UnityEngine;

public class ShopHelmet : MonoBehaviour
{
    public Helmet helmet;
    public Sprite levelM1Sprite;

    public Sprite level0Sprite;
    public Sprite level1Sprite;
    public Sprite level2Sprite;
    public Sprite level3Sprite;
    public Sprite level4Sprite;

    // Shadow that will also need to update //
    public ShopHelmet shadow;

    void OnEnable()
    {
        setSpriteFromLevel();
    }

    public void setSpriteFromLevel()
    {
        switch (helmet.level)
        {
            case -1:
                GetComponent<SpriteRenderer>().sprite = levelM1Sprite;

                break;
            case 0:
                GetComponent<SpriteRenderer>().sprite = level0Sprite;

                break;
            case 1:
                GetComponent<SpriteRenderer>().sprite = level1Sprite;
                break;
            case 2:
                GetComponent<SpriteRenderer>().sprite = level2Sprite;
                break;
            case 3:
                GetComponent<SpriteRenderer>().sprite = level3Sprite;
                break;
            case 4:
                GetComponent<SpriteRenderer>().sprite = level4Sprite;
                break;
            default:
                GetComponent<SpriteRenderer>().sprite = levelM1Sprite;
                break;
        }

        // Each shadow refreshes its own shadow in turn, so the links must not loop back, or the
        // calls never end.
        if (shadow != null)
        {
            shadow.setSpriteFromLevel();
        }
    }
}
