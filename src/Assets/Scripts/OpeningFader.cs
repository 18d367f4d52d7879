/*
 * Fades a full-screen image from opaque to clear after a half-second delay and signals the caller
 * at the start and end of the fade, then destroys its own GameObject. SetDelegate must be called
 * before that delay ends.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OpeningFader : MonoBehaviour
{
    private Image itsImage;
    private Color itsColor;
    private float itsAlpha = 1;
    private Action itsFaderStartSignal;
    private Action itsFaderEndSignal;

    void Awake()
    {
        itsImage = transform.Find("FaderImage").GetComponent<Image>();
        itsColor = itsImage.color;
        itsColor.a = itsAlpha;
        itsImage.color = itsColor;
    }

    private void Start()
    {
        StartCoroutine(FaderSequence());
    }

    IEnumerator FaderSequence()
    {
        yield return new WaitForSeconds(0.5f);
        itsFaderStartSignal();

        while (0f < itsAlpha)
        {
            // Alpha drops 2.5 per second, so the fade takes about 0.4 s. Max keeps the last
            // frame's overshoot from going below zero.
            itsAlpha -= 2.5f * Time.deltaTime;
            itsColor.a = Mathf.Max(itsAlpha, 0f);
            itsImage.color = itsColor;
            yield return null;
        }

        itsImage.enabled = false;
        itsFaderEndSignal();
        // One more frame passes after the end signal before the object is destroyed.
        yield return null;
        Destroy(gameObject);
    }
    // デリゲートの初期化
    public void SetDelegate(Action theFaderStartSignal, Action theFaderEndSignal)
    {
        itsFaderStartSignal = theFaderStartSignal;
        itsFaderEndSignal = theFaderEndSignal;
    }
}
