/*
 * Keeps the master volume as a whole number from 0 to 10, stored in PlayerPrefs and shown on a
 * slider and a text. A tenth of it goes to AudioListener.volume. Start loads and applies the saved
 * value. ChangeAudioVolume is the slider's listener and acts only after SetOperationAvail(true).
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioVolumeSettingSd : MonoBehaviour
{
    [SerializeField] private Slider itsAudioVolumeSlider;
    [SerializeField] private Text itsAudioVolumeDisplay;
    private readonly string itsPrefsKey = "UserPrefs_AudioVolume";
    private int itsCurrentVolume;
    private bool isOperationAvail;

    void Start()
    {
        // A missing key gives 8, so the volume is 0.8; a stored 12 is clamped to 10.
        itsCurrentVolume = Mathf.Clamp(PlayerPrefs.GetInt(itsPrefsKey, 8), 0, 10);
        // SetValueWithoutNotify moves the slider without calling ChangeAudioVolume, so loading
        // never writes the value back.
        itsAudioVolumeSlider.SetValueWithoutNotify(itsCurrentVolume);
        itsAudioVolumeDisplay.text = itsCurrentVolume.ToString();
        AudioListener.volume = itsCurrentVolume * 0.1f;
    }
    // 操作の可否
    public void SetOperationAvail(bool theValue)
    {
        isOperationAvail = theValue;
        itsAudioVolumeSlider.interactable = theValue;
    }
    // 音量の変更（0～10）
    public void ChangeAudioVolume(float theValue)
    {
        if (isOperationAvail)
        {
            // The slider value is rounded; for example 3 sets the listener volume to 0.3 and
            // stores 3.
            itsCurrentVolume = Mathf.RoundToInt(theValue);
            itsAudioVolumeDisplay.text = itsCurrentVolume.ToString();
            AudioListener.volume = itsCurrentVolume * 0.1f;
            PlayerPrefs.SetInt(itsPrefsKey, itsCurrentVolume);
        }
    }
}
