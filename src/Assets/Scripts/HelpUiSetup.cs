/*
 * Applies the dialog sprites to the help panel's close and page buttons, page lines and
 * background, then removes itself. It depends on DialogSpriteProvider having awoken first, because
 * its static sprites are filled only there.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpUiSetup : MonoBehaviour
{
    void Awake()
    {
        Sprite[] theSrUiButton = DialogSpriteProvider.GetUiButtons();
        Sprite theSrLine = DialogSpriteProvider.GetLine();
        Sprite theSrPlane = DialogSpriteProvider.GetPlane();
        Transform theBranch = transform.Find("HelpCanvas").Find("HelpPanel");

        // The last argument is a base index into the 24-slot button array: 0 starts the
        // square-button group, and 4 to 16 start the four wide-button groups.
        UiSpriteUtil.SetupButtonS(theBranch.Find("CloseButton"), theSrUiButton, 0);
        UiSpriteUtil.SetupButtonS(theBranch.Find("PageButton1"), theSrUiButton, 4);
        UiSpriteUtil.SetupButtonS(theBranch.Find("PageButton2"), theSrUiButton, 8);
        UiSpriteUtil.SetupButtonS(theBranch.Find("PageButton3"), theSrUiButton, 12);
        UiSpriteUtil.SetupButtonS(theBranch.Find("PageButton4"), theSrUiButton, 16);

        theBranch.Find("PageLineL").GetComponent<Image>().sprite = theSrLine;
        theBranch.Find("PageLineR").GetComponent<Image>().sprite = theSrLine;

        theBranch.GetComponent<Image>().sprite = theSrPlane;

        Destroy(this);
    }
}
