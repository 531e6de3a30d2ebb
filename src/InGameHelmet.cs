/*
 * Keeps the in-game helmet sprite in step with the selected helmet: it copies the sprite at Awake,
 * then each frame recopies it only when the helmet's inGameLevel differs from the last copied
 * level.
 */
using UnityEngine;

public class InGameHelmet : MonoBehaviour
{
    int oldHelmetLevel;

    HelmetManager helmetManagerInstance;

    void Awake()
    {
        helmetManagerInstance = HelmetManager.instance;
        oldHelmetLevel = helmetManagerInstance.currentHelmet.inGameLevel;
        GetComponent<SpriteRenderer>().sprite = helmetManagerInstance.currentHelmet.sprite;
    }

    void Update()
    {
        if (oldHelmetLevel != helmetManagerInstance.currentHelmet.inGameLevel) // alternative boucle fps
        {
            GetComponent<SpriteRenderer>().sprite = HelmetManager.instance.currentHelmet.sprite;
            oldHelmetLevel = helmetManagerInstance.currentHelmet.inGameLevel;
        }
    }
}
