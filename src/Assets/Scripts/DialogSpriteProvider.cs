/*
 * Cuts the dialog UI sprites out of one serialized texture at wake-up and keeps them in static
 * fields, so other scripts read them through the static getters without a reference to this
 * component. Every sprite uses a centered pivot, 200 pixels per unit and a full-rect mesh. The
 * frame, plane, line and slider background also carry borders for nine-slice stretching. The
 * getters return the shared arrays themselves and hold nulls until this Awake has run, so callers
 * must run after it.
 */
using UnityEngine;

public class DialogSpriteProvider : MonoBehaviour
{
    [SerializeField] private Texture2D itsBaseTexture;

    /// <summary>
    /// Indices 0–3 hold the square buttons and 4–19 hold four wide-button groups of four, one group
    /// per column. Indices 20–23 hold the small square buttons. Within each group, the offset is
    /// the row y.
    /// </summary>
    private static Sprite[] itsUiButtons = new Sprite[24];
    private static Sprite[] itsToggle = new Sprite[2];
    private static Sprite[] itsSlider = new Sprite[3];
    private static Sprite[] itsPrefsLabel = new Sprite[4];
    private static Sprite itsFrame;
    private static Sprite itsLine;
    private static Sprite itsPlane;

    void Awake()
    {
        Vector2 thePivot = new Vector2(0.5f, 0.5f);
        Vector4 theBorder;
        // 200 pixels per unit, so a 60-pixel button is 0.3 world units wide.
        float theDPI = 200f;
        SpriteMeshType theMeshType = SpriteMeshType.FullRect;

        // ボタンスプライト
        for (int y = 0; y < 4; y++)
        {
            // Each row y steps 64 pixels down the texture, since Unity rects start at the
            // bottom-left; y = 2 gives the square button at (450, 322).
            Rect rect = new Rect(450f, 450 - y * 64f, 60f, 60f);
            itsUiButtons[y] = Sprite.Create(itsBaseTexture, rect, thePivot, theDPI, 0, theMeshType);
            for (int x = 0; x < 4; x++)
            {
                rect = new Rect(x * 128f, 194 - y * 64f, 128f, 60f);
                // Column x of row y lands at (x + 1) * 4 + y; for x = 1, y = 2 that is index 10,
                // cut from (128, 66, 128, 60).
                itsUiButtons[(x + 1) * 4 + y] = Sprite.Create(itsBaseTexture, rect, thePivot, theDPI, 0, theMeshType);
            }
            rect = new Rect(328f, 456 - y * 64f, 48f, 48f);
            itsUiButtons[20 + y] = Sprite.Create(itsBaseTexture, rect, thePivot, theDPI, 0, theMeshType);
        }
        // トグルスプライト
        itsToggle[0] = Sprite.Create(itsBaseTexture, new Rect(4f, 260f, 32f, 32f), thePivot, theDPI, 0, theMeshType);
        itsToggle[1] = Sprite.Create(itsBaseTexture, new Rect(52f, 268f, 16f, 16f), thePivot, theDPI, 0, theMeshType);
        // スライダースプライト
        theBorder = new Vector4(9f, 9f, 9f, 9f);
        // A 9-pixel border on every side lets the 36-pixel sprite stretch as nine-slice while
        // keeping its corners intact.
        itsSlider[0] = Sprite.Create(itsBaseTexture, new Rect(82f, 258f, 36f, 36f), thePivot, theDPI, 0, theMeshType, theBorder);
        // The first two slider slots share one sprite object.
        itsSlider[1] = itsSlider[0];
        itsSlider[2] = Sprite.Create(itsBaseTexture, new Rect(124f, 260f, 32f, 32f), thePivot, theDPI, 0, theMeshType);
        // 設定ラベルスプライト
        itsPrefsLabel[0] = Sprite.Create(itsBaseTexture, new Rect(2f, 322f, 252f, 60f), thePivot, theDPI, 0, theMeshType);
        itsPrefsLabel[1] = Sprite.Create(itsBaseTexture, new Rect(2f, 450f, 252f, 60f), thePivot, theDPI, 0, theMeshType);
        itsPrefsLabel[2] = Sprite.Create(itsBaseTexture, new Rect(2f, 386f, 124f, 60f), thePivot, theDPI, 0, theMeshType);
        itsPrefsLabel[3] = Sprite.Create(itsBaseTexture, new Rect(130f, 386f, 124f, 60f), thePivot, theDPI, 0, theMeshType);
        // フレームスプライト
        theBorder = new Vector4(16f, 16f, 16f, 16f);
        itsFrame = Sprite.Create(itsBaseTexture, new Rect(386f, 386f, 60f, 60f), thePivot, theDPI, 0, theMeshType, theBorder);
        itsPlane = Sprite.Create(itsBaseTexture, new Rect(386f, 322f, 60f, 60f), thePivot, theDPI, 0, theMeshType, theBorder);
        // Border order is left, bottom, right, top, so the line keeps 16-pixel ends fixed and
        // stretches only horizontally.
        theBorder = new Vector4(16f, 0f, 16f, 0f);
        itsLine = Sprite.Create(itsBaseTexture, new Rect(386f, 450f, 60f, 60f), thePivot, theDPI, 0, theMeshType, theBorder);
    }

    public static Sprite[] GetUiButtons()
    {
        return itsUiButtons;
    }

    public static Sprite[] GetUiToggle()
    {
        return itsToggle;
    }

    public static Sprite[] GetUiSlider()
    {
        return itsSlider;
    }

    public static Sprite[] GetPrefsLabel()
    {
        return itsPrefsLabel;
    }

    public static Sprite GetFrame()
    {
        return itsFrame;
    }
    public static Sprite GetLine()
    {
        return itsLine;
    }
    public static Sprite GetPlane()
    {
        return itsPlane;
    }
}
