/*
 * Writes a helmet level as a multiplier label on the attached UI Text: level -1 clears the text,
 * and any other level n shows x(n+1), so level 2 reads "x3".
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayHelmetHp : MonoBehaviour
{
    public Sprite level0Sprite;
    public Sprite level1Sprite;
    public Sprite level2Sprite;
    public Sprite level3Sprite;
    public Sprite level4Sprite;



    public void setSpriteFromLevel(int level)
    {
        switch (level)
        {
            
            case -1:
                gameObject.GetComponent<Text>().text = string.Empty;
                break;
            default:
                gameObject.GetComponent<Text>().text = "x" + (level + 1);
                break;
        }

    }


}
