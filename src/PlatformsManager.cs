/*
 * Keeps the count of platforms left, which starts at 5, and the list of spawned platforms; reset
 * destroys every listed platform, empties the list and restores the count to 5.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlatformsManager : MonoBehaviour
{
    static PlatformsManager platformManagerInstance;

    public GameObject spawnedPlatform;
    public List<GameObject> listSpawnedPlatforms;

    public int platformsLeft = 5;
    public static PlatformsManager instance
    {
        get
        {
            if (platformManagerInstance == null)
            {
                platformManagerInstance = FindObjectOfType<PlatformsManager>();
            }
            return platformManagerInstance;
        }
    }

    public void increasePlatformsLeft(int number)
    {
        // Adds only while the count is below 5, so with steps of 1 the count never goes past 5.
        if (platformsLeft < 5)
        {
            platformsLeft += number;
        }
    }

    public void reset()
    {
        platformsLeft = 5;
        for (int i = listSpawnedPlatforms.Count - 1; i >= 0; --i)
        {
            GameObject gO = listSpawnedPlatforms[i];
            Destroy(gO);
        }
        listSpawnedPlatforms.Clear();
    }
}
