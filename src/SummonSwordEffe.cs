/*
 * Drives a VFX Graph component from two public flags. Each frame, disp picks an alpha fade, either
 * out to 0 or in to 0.6. The summons flag switches the graph between a tight summon setup drawn at
 * sorting order 3 and a wider idle swirl at -3. Summon frames start UpdateVFXAfterDelay, which
 * sets disp and fades out after 0.2 s, then clears summons 0.5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class SummonSwordEffe : MonoBehaviour
{
    public static SummonSwordEffe Instance { get; private set; }

    public bool summons;
    public bool disp;
    private float noClickTimer;

    private UnityEngine.VFX.VisualEffect vfx;
    private Renderer vfxRenderer;

    void Start()
    {
        noClickTimer = 0f;
        summons = false;
        disp = false;

        vfx = GetComponent<UnityEngine.VFX.VisualEffect>();
        vfxRenderer = GetComponent<Renderer>();
    }

    void Update()
    {
        // noClickTimer grows only on summon frames and is not reset when the coroutine clears
        // summons, so it carries across summons.
        if (noClickTimer > 1f)
        {
            summons = false;
            noClickTimer = 0f;
        }

        //圓圈漸進漸出的動畫
        if (disp)
        {
            // Killing by id leaves one alpha tween alive; because this runs every frame, the tween
            // restarts from the current alpha each time.
            DOTween.Kill("VFXAlphaTween", false);

            DOTween.To(() => vfx.GetFloat("VFXAlpha"),
                x => vfx.SetFloat("VFXAlpha", x),
                0f,
                0.4f)
                .SetId("VFXAlphaTween");
        }
        else
        {
            DOTween.Kill("VFXAlphaTween", false);

            DOTween.To(() => vfx.GetFloat("VFXAlpha"),
                x => vfx.SetFloat("VFXAlpha", x),
                0.6f,
                0.1f)
                .SetId("VFXAlphaTween");
        }

        if (summons)
        {
            noClickTimer += Time.deltaTime;
            vfx.SetBool("SummonSwordEffect", true);
            vfx.SetFloat("Radius", 0f);
            vfx.SetFloat("Speed", 80f);
            vfx.SetFloat("Force", 250f);
            vfx.SetVector3("Center", new Vector3(-0.3f, -0.4f, 0));
            vfxRenderer.sortingOrder = 3;
            // A coroutine starts on every summon frame, so several run at once; the first finishes
            // about 0.7 s after summons was set.
            StartCoroutine(UpdateVFXAfterDelay());
        }
        else
        {
            vfx.SetBool("SummonSwordEffect", false);
            vfx.SetFloat("Radius", 0.4f);
            vfx.SetFloat("Speed", 3f);
            vfx.SetFloat("Force", 70f);
            vfx.SetVector3("Center", new Vector3(0.1f, 0.0f, 0));
            vfxRenderer.sortingOrder = -3;
        }
    }

    public void SetOrder(int order)
    {
        vfxRenderer.sortingOrder = order;
    }

    private IEnumerator UpdateVFXAfterDelay()
    {
        yield return new WaitForSeconds(0.2f);
        disp = true;
        DOTween.Kill("VFXAlphaTween", false);

        DOTween.To(() => vfx.GetFloat("VFXAlpha"),
            x => vfx.SetFloat("VFXAlpha", x),
            0f,
            0.1f)
            .SetId("VFXAlphaTween");
        yield return new WaitForSeconds(0.5f);
        summons = false;
    }

    void Awake()
    {
        Instance = this;
    }
}
