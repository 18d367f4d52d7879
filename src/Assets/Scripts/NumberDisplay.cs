/*
 * Shows a number on its child Images, one digit each, with the last child as the ones place.
 * SetDigitSprites must be called before SetValue or CancelValue, because both index into its
 * sprites. SetValue hides leading zeros. CancelValue shows the sprite at index 10 in the lowest
 * places and hides the others.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberDisplay : MonoBehaviour
{
    private Sprite[] itsDigitSprites;

    // 数字スプライトの設定（0～9、10が無効値）
    public void SetDigitSprites(Sprite[] theSprites)
    {
        itsDigitSprites = theSprites;
    }
    // 数値の表示（右詰め、ゼロ埋めなし）
    public void SetValue(int theValue)
    {
        int theRest = theValue;
        for (int thePlace = 0; thePlace < transform.childCount; thePlace++)
        {
            Image theDigit = GetDigit(thePlace);
            // With four places, 305 shows 5, 0 and 3, and the thousands place is hidden because
            // nothing is left; 0 still shows a single 0 in the ones place.
            theDigit.sprite = itsDigitSprites[theRest % 10];
            theDigit.enabled = (thePlace == 0 || 0 < theRest);
            theRest /= 10;
        }
    }
    // 表示の消去
    public void ResetValue()
    {
        // A count of 0 leaves every place hidden.
        CancelValue(0);
    }
    // 下位theCount桁に無効値を表示
    public void CancelValue(int theCount)
    {
        for (int thePlace = 0; thePlace < transform.childCount; thePlace++)
        {
            Image theDigit = GetDigit(thePlace);
            theDigit.sprite = itsDigitSprites[10];
            theDigit.enabled = (thePlace < theCount);
        }
    }
    // 桁のImage（0が一の位、右端の子）
    private Image GetDigit(int thePlace)
    {
        // Place 0 maps to the last child and the highest place to the first child.
        return transform.GetChild(transform.childCount - 1 - thePlace).GetComponent<Image>();
    }
}
