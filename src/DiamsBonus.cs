/*
 * Keeps a text object visible only while this object is disabled.
 */
using UnityEngine;

public class DiamsBonus : MonoBehaviour {

    public GameObject text;

    void OnDisable()
    {
        text.SetActive(true);
    }

    void OnEnable()
    {
        text.SetActive(false);
    }


}
