/*
 * Maps a helmet level to its pictogram: -1 gives null, 0 to 4 give the matching sprite, and any
 * other value falls back to the level 0 sprite.
 */
using UnityEngine;

public class PowerHelmetPicto : MonoBehaviour
{

    public Sprite level0Sprite;
    public Sprite level1Sprite;
    public Sprite level2Sprite;
    public Sprite level3Sprite;
    public Sprite level4Sprite;

    public Sprite getSpriteFromLevel(int level)
    {
        switch (level)
        {

            case -1:
                return null;
            case 0:
                return level0Sprite;
            case 1:
                return level1Sprite;
            case 2:
                return level2Sprite;
            case 3:
                return level3Sprite;
            case 4:
                return level4Sprite;

            default:
                return level0Sprite;
        }

    }

}
