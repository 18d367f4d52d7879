/*
 * Static helpers that put sprites from a shared array onto a Button, onto a Slider's child images,
 * and onto each Toggle directly under a group. A button takes four consecutive sprites starting at
 * theIndex, a slider three and the toggles two, each in a fixed order.
 */
using UnityEngine;
using UnityEngine.UI;

public static class UiSpriteUtil
{
    // ボタンのスプライト設定（通常・ハイライト・押下・無効の4枚）
    public static void SetupButtonS(Transform theButton, Sprite[] theSprites, int theIndex)
    {
        SpriteState theState = new SpriteState();
        // With theIndex 4, sprite 4 is normal, 5 highlighted, 6 pressed and 7 disabled, so the
        // array needs at least theIndex + 4 entries.
        theState.highlightedSprite = theSprites[theIndex + 1];
        theState.pressedSprite = theSprites[theIndex + 2];
        theState.disabledSprite = theSprites[theIndex + 3];
        theButton.GetComponent<Image>().sprite = theSprites[theIndex];
        theButton.GetComponent<Button>().spriteState = theState;
    }
    // スライダーのスプライト設定（背景・フィル・ハンドル）
    public static void SetupSliderT(Transform theSlider, Sprite[] theSprites)
    {
        // The child paths must match these names exactly; otherwise Find returns null and the
        // GetComponent call on it fails.
        theSlider.Find("Background").GetComponent<Image>().sprite = theSprites[0];
        theSlider.Find("Fill Area/Fill").GetComponent<Image>().sprite = theSprites[1];
        theSlider.Find("Handle Slide Area/Handle").GetComponent<Image>().sprite = theSprites[2];
    }
    // グループ内のトグルのスプライト設定（ボックス・チェックマーク）
    public static void SetupTogglesT(Transform theGroup, Sprite[] theSprites)
    {
        // Only direct children are visited, and children without a Toggle are skipped. The casts
        // need targetGraphic and graphic to be Images.
        for (int i = 0; i < theGroup.childCount; i++)
        {
            Toggle theToggle = theGroup.GetChild(i).GetComponent<Toggle>();
            if (theToggle != null)
            {
                ((Image)theToggle.targetGraphic).sprite = theSprites[0];
                ((Image)theToggle.graphic).sprite = theSprites[1];
            }
        }
    }
}
