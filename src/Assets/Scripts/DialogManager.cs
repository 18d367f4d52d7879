/*
 * Covers a dialog's show and hide with a full-screen mask image that fades to opaque, swaps the
 * dialog canvas while hidden, then fades back out. OpenDialog and CloseDialog each start a
 * coroutine. The content component supplies the callbacks through SetContentDelegate and
 * SetClosedDelegate, and these must be set before the matching sequence reaches them. The close
 * button is disabled for the whole close sequence and is enabled again only at the end of an open
 * sequence.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour
{
    [SerializeField] private GameObject itsMask;

    private GameObject itsCanvas;
    private Transform itsPanel;
    private UiButtonSwitcher itsCloseButton;
    private Image itsMaskImage;
    private Color itsMaskColor;
    /// <summary>
    /// Alpha change per second. At 60 frames per second each frame adds about 4 × 0.0167 ≈ 0.067,
    /// so one fade takes roughly a quarter second.
    /// </summary>
    private readonly float itsFadeSpeed = 4f;
    private Action itsOpenDialogSignal;
    private Action itsCloseDialogSignal;
    private Action itsDialogClosedSignal;

    void Awake()
    {
        // Relies on the hierarchy: the first child is the canvas, and its first child is the panel
        // holding a child named CloseButton.
        itsCanvas = transform.GetChild(0).gameObject;
        itsPanel = itsCanvas.transform.GetChild(0);
        itsCloseButton = itsPanel.Find("CloseButton").GetComponent<UiButtonSwitcher>();
        itsMaskImage = itsMask.transform.Find("DialogMaskImage").GetComponent<Image>();
        // Color is a struct, so the sequences edit this copy's alpha and assign it back to the
        // image.
        itsMaskColor = itsMaskImage.color;
    }
    // DialogManagerのオープン
    public void OpenDialog()
    {
        StartCoroutine(OpenDialogSequence());
    }
    // DialogManagerのオープンシーケンス
    IEnumerator OpenDialogSequence()
    {
        float theMaskAlpha = 0;

        yield return null;
        itsMaskColor.a = theMaskAlpha;
        itsMaskImage.color = itsMaskColor;
        itsMask.SetActive(true);

        while (theMaskAlpha < 1f)
        {
            theMaskAlpha += itsFadeSpeed * Time.deltaTime;
            // Clamps overshoot, e.g. 0.95 + 0.067 = 1.017 is written as 1.
            itsMaskColor.a = (theMaskAlpha < 1f) ? theMaskAlpha : 1f;
            itsMaskImage.color = itsMaskColor;
            yield return null;
        }
        theMaskAlpha = 1f;

        yield return new WaitForSeconds(0.1f);
        itsCanvas.SetActive(true);
        // Runs while the mask is opaque and the canvas is already active, so content prepared here
        // appears as the mask fades.
        itsOpenDialogSignal();

        yield return new WaitForSeconds(0.1f);

        while (0f < theMaskAlpha)
        {
            theMaskAlpha -= itsFadeSpeed * Time.deltaTime;
            itsMaskColor.a = (0f < theMaskAlpha) ? theMaskAlpha : 0f;
            itsMaskImage.color = itsMaskColor;
            yield return null;
        }
        itsMask.SetActive(false);
        yield return null;
        itsCloseButton.SetInteractable(true);
    }
    // DialogManagerのクローズ
    public void CloseDialog()
    {
        StartCoroutine(CloseDialogSequence());
    }
    // DialogManagerのクローズシーケンス
    IEnumerator CloseDialogSequence()
    {
        float theMaskAlpha = 0;

        yield return null;
        itsCloseButton.SetInteractable(false);
        itsMaskColor.a = theMaskAlpha;
        itsMaskImage.color = itsMaskColor;
        itsMask.SetActive(true);

        while (theMaskAlpha < 1f)
        {
            theMaskAlpha += itsFadeSpeed * Time.deltaTime;
            itsMaskColor.a = (theMaskAlpha < 1f) ? theMaskAlpha : 1f;
            itsMaskImage.color = itsMaskColor;
            yield return null;
        }
        theMaskAlpha = 1f;

        yield return new WaitForSeconds(0.1f);
        // The content callback runs before the canvas is hidden, while the mask still covers it.
        itsCloseDialogSignal();
        itsCanvas.SetActive(false);

        yield return new WaitForSeconds(0.1f);

        while (0f < theMaskAlpha)
        {
            theMaskAlpha -= itsFadeSpeed * Time.deltaTime;
            itsMaskColor.a = (0f < theMaskAlpha) ? theMaskAlpha : 0f;
            itsMaskImage.color = itsMaskColor;
            yield return null;
        }
        itsMask.SetActive(false);
        yield return null;
        itsDialogClosedSignal();
    }
    // デリゲートの初期化
    public void SetContentDelegate(Action theOpenSignal, Action theCloseSignal)
    {
        itsOpenDialogSignal = theOpenSignal;
        itsCloseDialogSignal = theCloseSignal;
    }
    // デリゲートの初期化
    public void SetClosedDelegate(Action theClosedSignal)
    {
        itsDialogClosedSignal = theClosedSignal;
    }
}
