/*
 * Dresses the play field once at wake-up: it puts the ball sprite on the ball renderer, sizes the
 * eight border pieces around the field, then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFieldSetup : MonoBehaviour
{
    void Awake()
    {
        Sprite[] theSrFrame = GameSpriteProvider.GetFrame();
        Transform theTransform = transform;
        Transform theBranch = theTransform.Find("FieldFrame");

        theTransform.Find("BallLink").Find("GameBall").GetComponent<SpriteRenderer>().sprite = GameSpriteProvider.GetBall();

        // Corners get 2 × 2 units and edges 8 units of length. The frame array is read at indices
        // 0–3 and 5–8, skipping slot 4.
        SetupWithSize(theBranch.Find("FrameUL"), theSrFrame[0], 2, 2);
        SetupWithSize(theBranch.Find("FrameU"), theSrFrame[1], 8, 2);
        SetupWithSize(theBranch.Find("FrameUR"), theSrFrame[2], 2, 2);
        SetupWithSize(theBranch.Find("FrameL"), theSrFrame[3], 2, 8);
        SetupWithSize(theBranch.Find("FrameR"), theSrFrame[5], 2, 8);
        SetupWithSize(theBranch.Find("FrameDL"), theSrFrame[6], 2, 2);
        SetupWithSize(theBranch.Find("FrameD"), theSrFrame[7], 8, 2);
        SetupWithSize(theBranch.Find("FrameDR"), theSrFrame[8], 2, 2);

        Destroy(this);
    }

    private void SetupWithSize(Transform theTransform, Sprite theSprite, int theWidth, int theHeight)
    {
        SpriteRenderer theRenderer = theTransform.GetComponent<SpriteRenderer>();
        theRenderer.sprite = theSprite;
        // The size only changes what is drawn when the renderer is in sliced or tiled draw mode.
        theRenderer.size = new Vector2(theWidth, theHeight);
    }
}
