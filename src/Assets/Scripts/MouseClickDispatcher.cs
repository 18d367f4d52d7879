/*
 * While enabled through SetActive, finds the MouseClickReceiver under the pointer each frame and
 * passes it pointer enter and leave, button down, button up and click, then updates the cursor. A
 * click is reported only when a button is released over the same receiver it was pressed on. The
 * receiver that was pressed is kept separately for buttons 0 to 2.
 */
using UnityEngine;

public class MouseClickDispatcher : MonoBehaviour
{
    [SerializeField] private Texture2D itsHandCursor;

    /// <summary>
    /// Receiver under the pointer at each button's last press, cleared on that button's release.
    /// </summary>
    private readonly MouseClickReceiver[] itsDownReceiver = new MouseClickReceiver[3];
    private MouseClickReceiver itsOverReceiver;
    private int itsCursorType;
    private bool isActive;

    // 動作の可否
    public void SetActive(bool theValue)
    {
        isActive = theValue;
    }

    void Update()
    {
        if (isActive == false) return;

        // The pointer is mapped into world space through Camera.main, and the 2D collider at that
        // point decides the receiver; no collider, or one without a receiver, gives null.
        Collider2D theCollider = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        MouseClickReceiver theReceiver = (theCollider != null) ? theCollider.GetComponent<MouseClickReceiver>() : null;

        // Leave is sent to the old receiver before enter is sent to the new one, and only when
        // they differ.
        if (theReceiver != itsOverReceiver)
        {
            itsOverReceiver?.MouseOver(false);
            theReceiver?.MouseOver(true);
            itsOverReceiver = theReceiver;
        }

        for (int theButton = 0; theButton < itsDownReceiver.Length; theButton++)
        {
            if (Input.GetMouseButtonDown(theButton))
            {
                itsDownReceiver[theButton] = theReceiver;
                theReceiver?.MouseDown(theButton);
            }
            if (Input.GetMouseButtonUp(theButton))
            {
                theReceiver?.MouseUp(theButton);
                // Pressing on one terminal and releasing on another sends MouseUp to the second
                // one but no click.
                if (theReceiver != null && theReceiver == itsDownReceiver[theButton])
                {
                    theReceiver.MouseClicked(theButton);
                }
                itsDownReceiver[theButton] = null;
            }
        }

        // Only target type 1 selects the hand cursor; any other type, or no receiver, restores the
        // default cursor, and SetCursor runs only when the type changes.
        int theCursorType = (theReceiver != null) ? theReceiver.RefTargetType() : 0;
        if (theCursorType != itsCursorType)
        {
            itsCursorType = theCursorType;
            Cursor.SetCursor((theCursorType == 1) ? itsHandCursor : null, Vector2.zero, CursorMode.Auto);
        }
    }
}
