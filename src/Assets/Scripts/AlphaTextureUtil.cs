/*
 * Builds a new texture the same size as the given one, whose pixels are all white and keep only
 * the source's alpha, read with GetPixels and written back with SetPixels and Apply.
 */
using UnityEngine;

public static class AlphaTextureUtil
{
    // アルファテクスチャから白テクスチャを作成
    public static Texture2D MakeWhiteTexture(Texture2D theAlphaTexture)
    {
        Color[] thePixels = theAlphaTexture.GetPixels();
        for (int i = 0; i < thePixels.Length; i++)
        {
            // Red, green and blue are forced to 1 and only the alpha is copied, so a
            // half-transparent pixel becomes half-transparent white.
            thePixels[i] = new Color(1f, 1f, 1f, thePixels[i].a);
        }
        Texture2D theTexture = new Texture2D(theAlphaTexture.width, theAlphaTexture.height);
        theTexture.SetPixels(thePixels);
        theTexture.Apply();
        return theTexture;
    }
}
