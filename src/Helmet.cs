using UnityEngine;



/// <summary>
/// Holds one helmet's saved upgrade level and copies the per-level stats for that level into the
/// live fields read during play.
/// </summary>
public class Helmet : MonoBehaviour
{





    public string helmetName;
    public int helmetNumber;
    public int distanceToUnlock;

    // REAL VALUES THAT CHANGE WHEN POWER IS UPGRADED
    // ATTRIBUTES HELMET
    public int level;       // niveau de l'upgrade (-1 : pas débloqué don pas upgradeable, sinon jusqu'à 4)
    public int inGameLevel; // nv de l'upgrade en cours de partie. sert à savoir si le power up a été VRAIMENT ramassé ou juste posé sur l'écran shop
    public Sprite sprite;   // sprite qui s'affichera dans le shop et en jeu
    public Sprite spriteLevel1;
    public Sprite spriteLevel2;
    public Sprite spriteLevel3;
    public Sprite spriteLevel4;



    public int hpIncrease;      // nombre de bonus de hp. 0 = 1 seul hit tue le totem (comportement classique)
    public int hpIncrease1; 
    public int hpIncrease2;
    public int hpIncrease3;
    public int hpIncrease4;


    public int gravityScale;    // gravity scale à appliquer au boulet (7 normal)
    public int gravityScale1;
    public int gravityScale2;
    public int gravityScale3;
    public int gravityScale4;

    public int goldIncrease;    // Bonus de pièces en %. 0 = comportement normal
    public int goldIncrease1;
    public int goldIncrease2;
    public int goldIncrease3;
    public int goldIncrease4;


    public int speedIncrease;   // Bonus de vélocité du boulet en %. 0 = comportement classique
    public int speedIncrease1;
    public int speedIncrease2;
    public int speedIncrease3;
    public int speedIncrease4;

    public int sizeIncrease;    // increase de taille du boulet. 0 = comportement classique
    public int sizeIncrease1;
    public int sizeIncrease2;
    public int sizeIncrease3;
    public int sizeIncrease4;

    public int price;       // prix à afficher dans le shop

    public int initialPrice;    // Le prix d'initiation du niveau / nv 1 / nv 2 / nv 3.
    public int upgradePrice1;
    public int upgradePrice2;

    public int upgradePrice3;

    // REFERENCES
    SpriteRenderer currentSpriteRenderer;

    // FLAGS
    public bool isNewHelmet;

    // FUNCTIONS
    private void Awake()
    {
        // Helmet 1 defaults to level 1, so it is owned from the first launch; every other helmet
        // starts at -1, locked until its distance is reached.
        if (helmetNumber != 1)
        {
            level = PlayerPrefs.GetInt(helmetName + "Level", -1);
        }
        else
        {
            level = PlayerPrefs.GetInt(helmetName + "Level", 1);
        }

        applyChangesFromLevel(level);
        // inGameLevel starts equal to the saved level; shop previews move it without touching the
        // save, and reset() brings it back.
        inGameLevel = level;

    }

    /// <summary>
    /// Levels -1, 0 and anything outside 0 to 4 give the neutral stats (gravity 7, no bonuses).
    /// Level 0 differs only by asking initialPrice, and level 4 asks nothing.
    /// </summary>
    void applyChangesFromLevel(int lvl)
    {
        switch (lvl)
        {
            case -1:
                sprite = null;
                hpIncrease = 0;
                gravityScale = 7;
                goldIncrease = 0;
                speedIncrease = 0;
                sizeIncrease = 0;
                price = 0;
                break;
            case 0:
                sprite = null;
                hpIncrease = 0;
                gravityScale = 7;
                goldIncrease = 0;
                speedIncrease = 0;
                sizeIncrease = 0;
                price = initialPrice;
                break;
            case 1:
                sprite = spriteLevel1;
                hpIncrease = hpIncrease1;
                gravityScale = gravityScale1;
                goldIncrease = goldIncrease1;
                speedIncrease = speedIncrease1;
                sizeIncrease = sizeIncrease1;
                price = upgradePrice1;
                break;
            case 2:
                sprite = spriteLevel2;
                hpIncrease = hpIncrease2;
                gravityScale = gravityScale2;
                goldIncrease = goldIncrease2;
                speedIncrease = speedIncrease2;
                sizeIncrease = sizeIncrease2;
                price = upgradePrice2;
                break;
            case 3:
                sprite = spriteLevel3;
                hpIncrease = hpIncrease3;
                gravityScale = gravityScale3;
                goldIncrease = goldIncrease3;
                speedIncrease = speedIncrease3;
                sizeIncrease = sizeIncrease3;
                price = upgradePrice3;
                break;
            case 4:
                sprite = spriteLevel4;
                hpIncrease = hpIncrease4;
                gravityScale = gravityScale4;
                goldIncrease = goldIncrease4;
                speedIncrease = speedIncrease4;
                sizeIncrease = sizeIncrease4;
                price = 0;
                // Reaching level 4 also saves a maxed flag, and this runs again on every Awake of
                // a maxed helmet.
                PlayerPrefs.SetInt(helmetName + "HelmetMaxed", 1);
                break;
            default:
                sprite = null;
                hpIncrease = 0;
                gravityScale = 7;
                goldIncrease = 0;
                speedIncrease = 0;
                sizeIncrease = 0;
                price = 0;
                break;
        }
    }

    /// <summary>
    /// Only the persistent level is saved; inGameLevel moves with it so the stats in play match the
    /// new level.
    /// </summary>
    public void upgrade()
    {
        level++;
        inGameLevel++;
        PlayerPrefs.SetInt(helmetName + "Level", level);
        applyChangesFromLevel(level);
    }

    /// <summary>
    /// Steps back only the in-game level and its stats; the saved level stays as it was.
    /// </summary>
    public void downGrade()
    {
        inGameLevel--;
        applyChangesFromLevel(inGameLevel);

    }

    public void reset()
    {
        inGameLevel = level;
        applyChangesFromLevel(inGameLevel);
    }

    void Update()
    {


        // A locked helmet unlocks once the score reaches distanceToUnlock. The upgrade takes it
        // from -1 to 0, which makes it buyable, not usable.
        if (level == -1 && ScoreManager.instance.getScore() >= distanceToUnlock)
        {
            upgrade();
            isNewHelmet = true;
            HelmetManager.instance.globalIsNewHelmet = true;
        }
    }

    /// <summary>
    /// Levels without a sprite, including 0 and -1, return null.
    /// </summary>
    public Sprite getSpriteFromLevel(int requiredLevel)
    {
        Sprite finalSprite = null;
        switch (requiredLevel)
        {
            case 1:
                finalSprite = spriteLevel1;
                break;
            case 2:
                finalSprite = spriteLevel2;
                break;
            case 3:
                finalSprite = spriteLevel3;
                break;
            case 4:
                finalSprite = spriteLevel4;
                break;
            default:
                finalSprite = null;
                break;

        }
        return finalSprite;

    }

}
