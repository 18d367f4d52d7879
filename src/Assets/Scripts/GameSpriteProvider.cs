/*
 * Cuts one atlas texture into sprites once in Awake and stores them in static fields, so any code
 * can fetch them through the static getters without a reference to this component. Getters return
 * the stored arrays themselves, and before Awake runs the array slots and single sprites are still
 * null. Field sprites use 80 pixels per unit and UI sprites 100, all with a centred pivot and
 * full-rect meshes.
 */
using UnityEngine;

public class GameSpriteProvider : MonoBehaviour
{
    [SerializeField] private Texture2D itsBaseTexture;

    private static Sprite[] itsTerminalNumber = new Sprite[16];
    private static Sprite[] itsFrame = new Sprite[9];
    private static Sprite[] itsButtons = new Sprite[16];
    private static Sprite[] itsDigits = new Sprite[12];
    private static Sprite[] itsScoreLabel = new Sprite[4];
    private static Sprite itsTerminalBox;
    private static Sprite itsPlane;
    private static Sprite itsArrow;
    private static Sprite itsBall;
    private static Sprite itsTitle;

    void Awake()
    {
        Vector2 thePivot = new Vector2(0.5f, 0.5f);
        float theFieldDPI = 80f;
        float theUiDPI = 100f;
        SpriteMeshType theMeshType = SpriteMeshType.FullRect;

        for (int i = 0; i < 16; i++)
        {
            // Six 80-pixel cells per row on an 85-pixel stride, with rows stepping downward
            // because texture y grows upward. For example, i = 7 gives x = 3 + 85 × 1 = 88 and y =
            // 428 − 85 × 1 = 343.
            Rect theRect = new Rect(3 + (85 * (i % 6)), 428 - (85 * (i / 6)), 80f, 80f);
            itsTerminalNumber[i] = Sprite.Create(itsBaseTexture, theRect, thePivot, theFieldDPI, 0, theMeshType);
        }

        Vector4 theBorder = new Vector4(4f, 4f, 4f, 4f);
        for (int i = 0; i < 9; i++)
        {
            Rect theRect = new Rect(173 + (20 * (i % 3)), 233 - (20 * (i / 3)), 20f, 20f);
            // A 3×3 grid of 20-pixel cells with a 4-pixel border on every side for nine-slice
            // scaling; i = 4 is the centre cell at (193, 213).
            itsFrame[i] = Sprite.Create(itsBaseTexture, theRect, thePivot, theFieldDPI, 0, theMeshType, theBorder);
        }

        for (int i = 0; i < 16; i++)
        {
            // Filled column by column: i / 4 picks the column and i % 4 the row, so i = 5 sits at
            // (322, 130).
            Rect theRect = new Rect(258 + (64 * (i / 4)), 194 - (64 * (i % 4)), 60f, 60f);
            itsButtons[i] = Sprite.Create(itsBaseTexture, theRect, thePivot, theUiDPI, 0, theMeshType);
        }

        for (int i = 0; i < 12; i++)
        {
            // Twelve 18×28 cells along the bottom edge at a 20-pixel stride; the last one, i = 11,
            // starts at x = 221.
            Rect theRect = new Rect(1 + (20 * i), 1, 18, 28f);
            itsDigits[i] = Sprite.Create(itsBaseTexture, theRect, thePivot, theUiDPI, 0, theMeshType);
        }

        itsScoreLabel[0] = Sprite.Create(itsBaseTexture, new Rect(1, 31, 58, 28), thePivot, theUiDPI, 0, theMeshType);
        itsScoreLabel[1] = Sprite.Create(itsBaseTexture, new Rect(61, 31, 28, 28), thePivot, theUiDPI, 0, theMeshType);
        itsScoreLabel[2] = Sprite.Create(itsBaseTexture, new Rect(91, 31, 138, 28), thePivot, theUiDPI, 0, theMeshType);
        itsScoreLabel[3] = Sprite.Create(itsBaseTexture, new Rect(171, 61, 58, 28), thePivot, theUiDPI, 0, theMeshType);

        itsTerminalBox = Sprite.Create(itsBaseTexture, new Rect(343f, 258f, 80f, 80f), thePivot, theFieldDPI, 0, theMeshType);
        itsPlane = Sprite.Create(itsBaseTexture, new Rect(428f, 258f, 80f, 80f), thePivot, theFieldDPI, 0, theMeshType);
        itsArrow = Sprite.Create(itsBaseTexture, new Rect(3f, 173f, 80f, 80f), thePivot, theFieldDPI, 0, theMeshType);
        itsBall = Sprite.Create(itsBaseTexture, new Rect(88f, 173f, 80f, 80f), thePivot, theFieldDPI, 0, theMeshType);
        itsTitle = Sprite.Create(itsBaseTexture, new Rect(3f, 88f, 156f, 80f), thePivot, theFieldDPI, 0, theMeshType);
    }

    public static Sprite[] GetTerminalNumber()
    {
        return itsTerminalNumber;
    }

    public static Sprite[] GetFrame()
    {
        return itsFrame;
    }

    public static Sprite[] GetButtons()
    {
        return itsButtons;
    }

    public static Sprite[] GetDigits()
    {
        return itsDigits;
    }

    public static Sprite[] GetScoreLabel()
    {
        return itsScoreLabel;
    }

    public static Sprite GetTerminalBox()
    {
        return itsTerminalBox;
    }

    public static Sprite GetPlane()
    {
        return itsPlane;
    }

    public static Sprite GetArrow()
    {
        return itsArrow;
    }

    public static Sprite GetBall()
    {
        return itsBall;
    }
    public static Sprite GetTitle()
    {
        return itsTitle;
    }
}
