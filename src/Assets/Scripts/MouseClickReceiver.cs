/*
 * Holds four callbacks, set together through SetDelegate, and a target type. Each pointer event
 * from MouseClickDispatcher goes to its matching callback, and an event with no callback set does
 * nothing. The dispatcher reads the target type to choose the cursor.
 */
using System;
using UnityEngine;

public class MouseClickReceiver : MonoBehaviour
{
    private Action<int> itsMouseClickSignal;
    private Action<int> itsMouseDownSignal;
    private Action<int> itsMouseUpSignal;
    private Action<bool> itsMouseOverSignal;
    private int itsTargetType;

    // デリゲートの初期化（クリック・押下・解放・ポインタ出入り）
    public void SetDelegate(Action<int> theClickSignal, Action<int> theDownSignal, Action<int> theUpSignal, Action<bool> theOverSignal)
    {
        itsMouseClickSignal = theClickSignal;
        itsMouseDownSignal = theDownSignal;
        itsMouseUpSignal = theUpSignal;
        itsMouseOverSignal = theOverSignal;
    }
    // ターゲット種別の設定（1: クリック対象、0: 対象外）
    public void SetTargetType(int theValue)
    {
        itsTargetType = theValue;
    }
    // ターゲット種別の参照
    public int RefTargetType()
    {
        return itsTargetType;
    }
    // マウスクリック
    public void MouseClicked(int theButton)
    {
        itsMouseClickSignal?.Invoke(theButton);
    }
    // マウスボタン押下
    public void MouseDown(int theButton)
    {
        itsMouseDownSignal?.Invoke(theButton);
    }
    // マウスボタン解放
    public void MouseUp(int theButton)
    {
        itsMouseUpSignal?.Invoke(theButton);
    }
    // ポインタの出入り
    public void MouseOver(bool theValue)
    {
        itsMouseOverSignal?.Invoke(theValue);
    }
}
