/*
 * Assigns atlas sprites to the images of the preferences dialog hierarchy once in Awake, then
 * removes itself. The sprites come from static getters on DialogSpriteProvider and
 * HelpSpriteProvider, so those must already hold their sprites when this Awake runs.
 */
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
        Sprite theSrPlane = DialogSpriteProvider.GetPlane();
        Sprite theSrHelp = HelpSpriteProvider.GetPrefsHelp();
        // Each Find assumes the named child exists; a missing name returns null, and the following
        // call on it throws.
        Transform theBranch = transform.Find("PrefsCanvas").Find("PrefsPanel");
        Transform theMoveSpeedGroup = theBranch.Find("MoveSpeedGroup");
        Transform theAudioVolumeGroup = theBranch.Find("AudioVolumeGroup");
        Transform theWindowSizeGroup = theBranch.Find("WindowSizeGroup");

        UiSpriteUtil.SetupButtonS(theBranch.Find("CloseButton"), theSrUiButton, 0);

        theBranch.GetComponent<Image>().sprite = theSrPlane;
        // Label indices as used here: 0 title, 1 window size, 2 audio volume, 3 move speed.
        theBranch.Find("PrefsTitle").GetComponent<Image>().sprite = theSrPrefsLabel[0];

        // All three groups share the same frame sprite as their background.
        theMoveSpeedGroup.GetComponent<Image>().sprite = theSrFrame;
        theMoveSpeedGroup.Find("MoveSpeedGroupLabel").GetComponent<Image>().sprite = theSrPrefsLabel[3];
        UiSpriteUtil.SetupSliderT(theMoveSpeedGroup.Find("MoveSpeedSlider"), theSrUiSlider);

        theAudioVolumeGroup.GetComponent<Image>().sprite = theSrFrame;
        theAudioVolumeGroup.Find("AudioVolumeGroupLabel").GetComponent<Image>().sprite = theSrPrefsLabel[2];
        UiSpriteUtil.SetupSliderT(theAudioVolumeGroup.Find("AudioVolumeSlider"), theSrUiSlider);

        theWindowSizeGroup.GetComponent<Image>().sprite = theSrFrame;
        theWindowSizeGroup.Find("WindowSizeGroupLabel").GetComponent<Image>().sprite = theSrPrefsLabel[1];
        UiSpriteUtil.SetupTogglesT(theWindowSizeGroup, theSrUiToggle);
        UiSpriteUtil.SetupButtonS(theWindowSizeGroup.Find("FitButton"), theSrUiButton, 20);

        theBranch.Find("PrefsHelp").GetComponent<Image>().sprite = theSrHelp;

        // Destroys only this component and not the GameObject, so the setup cannot run again while
        // the assigned sprites stay in place.
        Destroy(this);
    }
}
