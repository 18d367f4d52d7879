/*
 * Fades the camera's background colour to a target over a given number of seconds. Each call
 * starts its own coroutine, which blends once per frame from the colour the camera held when the
 * fade began. The first change comes one frame after the call.
 */
using System.Collections;
using UnityEngine;

public class CameraBackgroundFader : MonoBehaviour
{
    // 背景色のフェード
    public void FadeColor(Color theColor, float theTime)
    {
        StartCoroutine(FadeSequence(GetComponent<Camera>(), theColor, theTime));
    }
    // フェードシーケンス
    IEnumerator FadeSequence(Camera theCamera, Color theColor, float theTime)
    {
        Color theStartColor = theCamera.backgroundColor;
        float theRate = 0f;

        // theRate may pass 1 on the last frame, but Color.Lerp clamps it, so the fade ends exactly
        // on the target colour.
        while (theRate < 1f)
        {
            yield return null;
            theRate += Time.deltaTime / theTime;
            theCamera.backgroundColor = Color.Lerp(theStartColor, theColor, theRate);
        }
    }
}
