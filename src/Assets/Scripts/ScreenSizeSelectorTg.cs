/*
 * Lets the user choose the window size from a list, where toggle i in itsSizeToggle stands for
 * itsScreenSize[i], so the two arrays are read in parallel. Start restores the index saved in
 * PlayerPrefs and applies it. ChangeScreenSize stores, applies and saves a new index, but only
 * after SetOperationAvail has allowed it; that same call also locks or unlocks every toggle and
 * the fit button. FitScreenSize sets a toggle's isOn rather than resizing the window itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenSizeSelectorTg : MonoBehaviour
{
    [SerializeField] private Vector2[] itsScreenSize;
    [SerializeField] private Toggle[] itsSizeToggle;
    [SerializeField] private Button itsFitButton;
    private readonly string itsPrefsKey = "UserPrefs_ScreenSize";
    private int itsCurrentIndex;
    private bool isOperationAvail;

    void Start()
    {
        // With no saved value the second size (index 1) is used; a saved 7 with three sizes is
        // clamped to 2.
        itsCurrentIndex = Mathf.Clamp(PlayerPrefs.GetInt(itsPrefsKey, 1), 0, itsScreenSize.Length - 1);
        ApplyScreenSize();
    }
    // 操作の可否
    public void SetOperationAvail(bool theValue)
    {
        isOperationAvail = theValue;
        foreach (Toggle theToggle in itsSizeToggle)
        {
            theToggle.interactable = theValue;
        }
        itsFitButton.interactable = theValue;
    }
    // 画面サイズの変更（トグル theIndex の操作）
    public void ChangeScreenSize(int theIndex)
    {
        if (isOperationAvail)
        {
            itsCurrentIndex = theIndex;
            ApplyScreenSize();
            PlayerPrefs.SetInt(itsPrefsKey, itsCurrentIndex);
        }
    }
    // ディスプレイに収まる最大のサイズを選択
    public void FitScreenSize()
    {
        int theIndex = 0;
        // Index 0 is the fallback even if it does not fit, and the last entry that fits wins. For
        // example, sizes 800x600, 1280x720 and 1920x1080 on a 1600x900 display give index 1.
        for (int i = 1; i < itsScreenSize.Length; i++)
        {
            if (itsScreenSize[i].x <= Screen.currentResolution.width && itsScreenSize[i].y <= Screen.currentResolution.height)
            {
                theIndex = i;
            }
        }
        itsSizeToggle[theIndex].isOn = true;
    }
    // 画面サイズの適用（選択中のトグルだけをオン）
    private void ApplyScreenSize()
    {
        for (int i = 0; i < itsSizeToggle.Length; i++)
        {
            // Without notify, so these updates raise no onValueChanged; only the chosen toggle
            // ends up on.
            itsSizeToggle[i].SetIsOnWithoutNotify(i == itsCurrentIndex);
        }
        Screen.SetResolution((int)itsScreenSize[itsCurrentIndex].x, (int)itsScreenSize[itsCurrentIndex].y, false);
    }
}
