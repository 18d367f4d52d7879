/*
 * Builds the help page sprites from a white version of the serialized alpha texture and exposes
 * them through static getters, which return nulls until this Awake has run.
 */
using UnityEngine;

public class HelpSpriteProvider : MonoBehaviour
{
    [SerializeField] private Texture2D itsAlphaTexture;

    private static Sprite[] itsHelpContents = new Sprite[4];
    private static Sprite itsPrefsHelp;
    private Texture2D itsBaseTexture;

    void Awake()
    {
        Vector2 thePivot = new Vector2(0.5f, 0.5f);
        float theDPI = 100f;
        SpriteMeshType theMeshType = SpriteMeshType.FullRect;

        itsBaseTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);

        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                // i picks the column and j the row: i = 1, j = 0 gives index 1 at (480, 624), and
                // j = 1 drops the row 400 pixels to y = 224, so pages 0–1 sit above pages 2–3.
                int index = j * 2 + i;
                Rect theRect = new Rect(i * 480, 624 - j * 400, 480, 400);
                itsHelpContents[index] = Sprite.Create(itsBaseTexture, theRect, thePivot, theDPI, 0, theMeshType);
            }
        }

        itsPrefsHelp = Sprite.Create(itsBaseTexture, new Rect(0f, 0f, 760f, 220f), thePivot, theDPI, 0, theMeshType);
    }
    // ヘルプコンテンツ
    public static Sprite[] GetHelpContents()
    {
        return itsHelpContents;
    }
    // 設定ヘルプ
    public static Sprite GetPrefsHelp()
    {
        return itsPrefsHelp;
    }
}
