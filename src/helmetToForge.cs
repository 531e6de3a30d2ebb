/*
 * Update copies the current helmet's sprite every frame, so any sprite set through
 * SetSpriteFromHelmet is replaced on the next frame.
 */
using UnityEngine;
public class helmetToForge : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    void Awake()
    {
        this.spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void SetSpriteFromHelmet(Helmet helmet)
    {
        this.spriteRenderer.sprite = helmet.sprite;
    }

    public void Update()
    {
        this.spriteRenderer.sprite = HelmetManager.instance.currentHelmet.sprite;
    }
}
