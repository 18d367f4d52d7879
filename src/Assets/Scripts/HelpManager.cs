/*
 * Shows one help page image at a time and marks the selected page by making its button
 * non-interactive. DialogManager calls OpenHelp when the dialog opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpManager : MonoBehaviour
{
    [SerializeField] private UiButtonSwitcher[] itsPageButton = new UiButtonSwitcher[4];
    [SerializeField] private Image itsHelpDisplay;

    private Sprite[] itsHelpContents;
    /// <summary>
    /// -1 means no page is shown yet; otherwise this indexes both itsHelpContents and
    /// itsPageButton.
    /// </summary>
    private int itsCurrentPage = -1;

    void Awake()
    {
        gameObject.GetComponent<DialogManager>().SetContentDelegate(OpenHelp, CloseHelp);
    }
    // ページリンク
    public void MovePage(int thePage)
    {
        if (thePage == itsCurrentPage) return; // 同じページが選択された

        if (0 <= itsCurrentPage)
        {
            itsPageButton[itsCurrentPage].SetInteractable(true);
        }
        itsHelpDisplay.sprite = itsHelpContents[thePage];
        itsCurrentPage = thePage;
        itsPageButton[itsCurrentPage].SetInteractable(false);
    }
    // ヘルプのオープン
    private void OpenHelp()
    {
        if (itsHelpContents == null)
        {
            itsHelpContents = HelpSpriteProvider.GetHelpContents();
        }
        // Only the first open shows page 0; later opens keep the last page viewed.
        if (itsCurrentPage < 0)
        {
            MovePage(0);
        }
    }
    // ヘルプのクローズ
    void CloseHelp()
    {
    }
}
