/*
 * Shows or hides the two title sprites and the version text as a group.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleAction : MonoBehaviour
{
    [SerializeField] private GameObject itsVersionDisplay;

    private SpriteRenderer itsRendererL;
    private SpriteRenderer itsRendererR;

    // Start is called before the first frame update
    void Start()
    {
        Transform theTransform = transform;
        Sprite theSrTitle = GameSpriteProvider.GetTitle();
        // Both renderers get the same title sprite. ShowTitle and HideTitle use the renderers
        // found here, so they must not run before Start.
        itsRendererL = theTransform.Find("Title1").GetComponent<SpriteRenderer>();
        itsRendererR = theTransform.Find("Title2").GetComponent<SpriteRenderer>();
        itsRendererL.sprite = theSrTitle;
        itsRendererR.sprite = theSrTitle;
        // The text is "v" followed by the application version string.
        itsVersionDisplay.GetComponent<Text>().text = "v" + Application.version;
    }
    // 内容表示
    public void ShowTitle()
    {
        itsRendererL.enabled = true;
        itsRendererR.enabled = true;
        itsVersionDisplay.SetActive(true);
    }
    // 内容非表示
    public void HideTitle()
    {
        itsRendererL.enabled = false;
        itsRendererR.enabled = false;
        itsVersionDisplay.SetActive(false);
    }
}
