/*
 * Scene singleton that holds the five helmet references and tracks which one is selected. The
 * instance property looks the object up in the scene on first access and caches it. Awake restores
 * the selection from the saved currentHelmetNumber preference, defaulting to the base helmet.
 * changeHelmet saves the choice back from the helmet's own helmetNumber, so each helmet's number
 * must match the table below. Helmets set globalIsNewHelmet when they unlock during play.
 */
using UnityEngine;

public class HelmetManager : MonoBehaviour
{


    // PATTERN SINGLETON
    private static HelmetManager HelmetManagerInstance;

    // MODIF LES CHAMPS DES HELMETS
    public Helmet currentHelmet;
    public Helmet helmetToBuy;
    public UpgradeHelmetButton currentUpgradeButton;


    // Les helmets qui existent
    public Helmet baseHelmet;
    public Helmet goldHelmet;
    public Helmet speedHelmet;
    public Helmet heavyHelmet;
    public Helmet antigravHelmet;

    //Es ce qu'on vient d'avoir un nouveau casque
    public bool globalIsNewHelmet;


    // Constructeur de HelmetManager
    private HelmetManager() { }

    void Awake()
    {
        // Le casque sélectionné actuellement
        switch (PlayerPrefs.GetInt("currentHelmetNumber", 1))
        {
            // Numbers map 1 base, 2 gold, 3 heavy, 4 speed, 5 antigrav, the same table
            // getHelmetFromNumber uses; any unknown number falls back to the base helmet.
            case 1:
                currentHelmet = baseHelmet;
                break;
            case 2:
                currentHelmet = goldHelmet;
                break;
            case 3:
                currentHelmet = heavyHelmet;
                break;
            case 4:
                currentHelmet = speedHelmet;
                break;
            case 5:
                currentHelmet = antigravHelmet;
                break;
            default:
                currentHelmet = baseHelmet;
                break;
        }
    }

    public void changeHelmet(Helmet newHelmet)
    {
        currentHelmet = newHelmet;
        PlayerPrefs.SetInt("currentHelmetNumber", newHelmet.helmetNumber);
    }

    public Helmet getHelmetFromNumber(int number)
    {
        switch (number)
        {
            case 1:
                return baseHelmet;
            case 2:
                return goldHelmet;
            case 3:
                return heavyHelmet;
            case 4:
                return speedHelmet;
            case 5:
                return antigravHelmet;
            default:
                return baseHelmet;

        }

    }



    // Accesseur du HelmetManagerInstance
    public static HelmetManager instance
    {
        get
        {
            // Si l'instance est null, la récupérer
            if (HelmetManagerInstance == null)
                HelmetManagerInstance = FindObjectOfType<HelmetManager>();
            // Retourner l'instance
            return HelmetManagerInstance;
        }
    }
}
