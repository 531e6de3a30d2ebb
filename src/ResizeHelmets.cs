using UnityEngine;

public class ResizeHelmets : MonoBehaviour
{
    // Appelle la fonction resize s'il le besoin au début de l'UI

    void OnEnable()
    {
        resize();
    }

    /// <summary>
    /// Scale is screen aspect over the reference aspect, cut to two decimals: 1.5991735 reference
    /// on a 16:9 screen (1.7778) gives 1.11.
    /// </summary>
    void resize()
    {

        float wantedRatio = 1.5991735f;
        float actual = (float)Screen.width / Screen.height;

        float resultfl = (actual / wantedRatio);
        int resultinteger = (int)(resultfl * 100f);
        resultfl = (float)resultinteger / 100;

        transform.localScale = new Vector3(resultfl, resultfl, 1);



    }
}
