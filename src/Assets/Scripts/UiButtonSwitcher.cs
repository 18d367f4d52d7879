/*
 * Enables or disables the Button on this same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiButtonSwitcher : MonoBehaviour
{
    // ボタンの有効・無効
    public void SetInteractable(bool theValue)
    {
        GetComponent<Button>().interactable = theValue;
    }
}
