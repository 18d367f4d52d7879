/*
 * A border terminal that is either open (playable) or closed, shown by the colours of its box and
 * number, and that can show a number from 1 upward as a sprite. Clicks arrive through its
 * MouseClickReceiver. They are passed on with the terminal's id to a single static callback shared
 * by all terminals, but only while the terminal is both open and ready. Setup must run before any
 * other call, and terminal 0's Setup also loads the shared number sprites.
 */
using System;
using UnityEngine;

public class GameTerminalController : MonoBehaviour {


  ///////

  static readonly Color itsBoxOpenColor    = new Color (  0f  ,   0f, 1f);
  static readonly Color itsBoxCloseColor   = new Color (0.76078f, 0.96078f, 0.76078f);

  static readonly Color itsNumberOpenColor  = new Color (1f, 1f, 1f);
  static readonly Color itsNumberCloseColor = new Color (0f, 0f, 0f);


  ///////////////////////////////////////////////////////////////////////////

  int itsId;
  MouseClickReceiver itsMouseReceiver;
  SpriteRenderer itsBoxRenderer;
  SpriteRenderer itsNumberRenderer;

  int  itsNumber;
  bool itsOpenFlag;
  bool itsReadyFlag;


  static Sprite [] itsNumberSprite;
  static Action<int> itsMouseClickSignal;


  ///////////////////////////////////////////////////////////////////////////

  public void SetTerminalOpen(bool theValue) {
    if (theValue != itsOpenFlag) {
      itsOpenFlag = theValue;

      if (theValue == true) {
        itsBoxRenderer.color    = itsBoxOpenColor;
        itsNumberRenderer.color = itsNumberOpenColor;
      } else {
        itsBoxRenderer.color    = itsBoxCloseColor;
        itsNumberRenderer.color = itsNumberCloseColor;
      }
    }
  }


  /// <summary>
  /// The flag is always stored, but the receiver's target type changes only while the terminal is
  /// open.
  /// </summary>
  public void SetTerminalReady(bool theValue) {
    if (theValue != itsReadyFlag) {
      itsReadyFlag = theValue;

      if (itsOpenFlag == true) {
        itsMouseReceiver.SetTargetType (theValue ? 1 : 0);
      }
    }
  }


  /// <summary>
  /// A value of 1 or more selects sprite value-1, and 0 hides the number. The renderer is switched
  /// only when the number changes between zero and non-zero.
  /// </summary>
  public void SetTerminalNumber(int theValue) {
    if (0 < theValue) {
      itsNumberRenderer.sprite = itsNumberSprite [theValue - 1];

      if (itsNumber == 0) {
        itsNumberRenderer.enabled = true;
      }

    } else if (0 < itsNumber) {
      itsNumberRenderer.enabled = false;
    }

    itsNumber = theValue;
  }


  /// <summary>
  /// The button number is ignored.
  /// </summary>
  void MouseClicked(int theButton) {
    if (itsReadyFlag == true && itsOpenFlag == true) {
      itsMouseClickSignal (itsId);
    }
  }


  ///////////////////////////////////////////////////////////////////////////

  public bool RefOpen() {
    return itsOpenFlag;
  }


  public int RefNumber() {
    return itsNumber;
  }


  public void Setup(int theId) {
    itsId = theId;

    gameObject.name = "GameTerminal" + itsId.ToString ("D2");
    itsMouseReceiver = GetComponent <MouseClickReceiver> ();
    itsMouseReceiver.SetDelegate (MouseClicked, null, null, null);
    itsBoxRenderer = GetComponent <SpriteRenderer> ();
    itsBoxRenderer.sprite = GameSpriteProvider.GetTerminalBox ();
    itsBoxRenderer.color = itsBoxCloseColor;
    itsNumberRenderer = transform.Find ("TerminalNumber").GetComponent <SpriteRenderer> ();
    itsNumberRenderer.color = itsNumberOpenColor;
    itsNumberRenderer.enabled = false;

    if (theId == 0) {
      itsNumberSprite = GameSpriteProvider.GetTerminalNumber ();
    }
  }


  /// <summary>
  /// The callback is static, so the last caller receives the clicks of every terminal.
  /// </summary>
  public static void SetDelegate(Action<int> theMouseClickSignal) {
    itsMouseClickSignal = theMouseClickSignal;
  }


}
