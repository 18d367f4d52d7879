using UnityEngine;
using UnityEngine.UI;

public class PrefsUiSetup : MonoBehaviour
{
    void Awake()
    {
        Sprite[] theSrUiButton = DialogSpriteProvider.GetUiButtons();
        Sprite[] theSrUiToggle = DialogSpriteProvider.GetUiToggle();
        Sprite[] theSrUiSlider = DialogSpriteProvider.GetUiSlider();
        Sprite[] theSrPrefsLabel = DialogSpriteProvider.GetPrefsLabel();
        Sprite theSrFrame = DialogSpriteProvider.GetFrame();
        Sprite theSrLine = DialogSpriteProvider.GetLine();
        Sprite theSrPlane = DialogSpriteProvider.GetPlane();
        Sprite theSrHelp = HelpSpriteProvider.GetPrefsHelp();
        Transform theBranch = transform.Find("PrefsCanvas").Find("PrefsPanel");
        Transform bg1 = theBranch.Find("MoveSpeedGroup");
        Transform bg2 = theBranch.Find("AudioVolumeGroup");
        Transform bg3 = theBranch.Find("WindowSizeGroup");

        UiSpriteUtil.SetupButtonS(theBranch.Find("CloseButton"), theSrUiButton, 0);

        theBranch.GetComponent<Image>().sprite = theSrPlane;
        theBranch.Find("PrefsTitle").GetComponent<Image>().sprite = theSrPrefsLabel[0];

        bg1.GetComponent<Image>().sprite = theSrFrame;
        bg1.Find("MoveSpeedGroupLabel").GetComponent<Image>().sprite = theSrPrefsLabel[3];
        UiSpriteUtil.SetupSliderT(bg1.Find("MoveSpeedSlider"), theSrUiSlider);

        bg2.GetComponent<Image>().sprite = theSrFrame;
        bg2.Find("AudioVolumeGroupLabel").GetComponent<Image>().sprite = theSrPrefsLabel[2];
        UiSpriteUtil.SetupSliderT(bg2.Find("AudioVolumeSlider"), theSrUiSlider);

        bg3.GetComponent<Image>().sprite = theSrFrame;
        bg3.Find("WindowSizeGroupLabel").GetComponent<Image>().sprite = theSrPrefsLabel[1];
        UiSpriteUtil.SetupTogglesT(bg3, theSrUiToggle);
        UiSpriteUtil.SetupButtonS(bg3.Find("FitButton"), theSrUiButton, 20);

        theBranch.Find("PrefsHelp").GetComponent<Image>().sprite = theSrHelp;

        Destroy(this);
    }
}
