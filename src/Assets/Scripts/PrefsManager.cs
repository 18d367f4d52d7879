/*
 * Lets the user operate the move speed, audio volume and screen size setting components on the
 * same GameObject only while the preferences dialog is open. It does this by registering OpenPrefs
 * and ClosePrefs with that GameObject's DialogManager.
 */
using UnityEngine;

public class PrefsManager : MonoBehaviour
{
    private MoveSpeedSelector itsMoveSpeedSelector;
    private AudioVolumeSettingSd itsAudioVolumeSetting;
    private ScreenSizeSelectorTg itsScreenSizeSelector;

    void Awake()
    {
        gameObject.GetComponent<DialogManager>().SetContentDelegate(OpenPrefs, ClosePrefs);
        itsMoveSpeedSelector = gameObject.GetComponent<MoveSpeedSelector>();
        itsAudioVolumeSetting = gameObject.GetComponent<AudioVolumeSettingSd>();
        itsScreenSizeSelector = gameObject.GetComponent<ScreenSizeSelectorTg>();
    }
    // 設定オープン
    void OpenPrefs()
    {
        itsMoveSpeedSelector.SetOperationAvail(true);
        itsAudioVolumeSetting.SetOperationAvail(true);
        itsScreenSizeSelector.SetOperationAvail(true);
    }
    // 設定クローズ
    void ClosePrefs()
    {
        // DialogManager calls this while the mask is opaque and before the canvas is hidden.
        itsMoveSpeedSelector.SetOperationAvail(false);
        itsAudioVolumeSetting.SetOperationAvail(false);
        itsScreenSizeSelector.SetOperationAvail(false);
    }
}
