/*
 * A grid cell showing an arrow sprite whose rotation encodes one of four directions. It stays
 * hidden until activated, and on activation it takes its fixed initial direction or, if none was
 * set, a random one. Setup must run first, because it caches the transform and renderer that the
 * other methods use.
 */
using System;
using UnityEngine;

public class GameCellController : MonoBehaviour {


  ///////////////////////////////////////////////////////////////////////////

  int itsId;
  Transform itsTransform;
  SpriteRenderer itsRenderer;

  int itsDirection;
  int itsInitDirection = -1;

  bool itsActiveFlag;

  /// <summary>
  /// Index i rotates the arrow by -90·i degrees about z, a quarter turn clockwise per index, in the
  /// same up, right, down, left order as the ball motor.
  /// </summary>
  static readonly Vector3 [] itsEulerTable = {
      new Vector3 (  0f,   0f,   0f),
      new Vector3 (  0f,   0f, 270f),
      new Vector3 (  0f,   0f, 180f),
      new Vector3 (  0f,   0f,  90f)
  };


  ///////////////////////////////////////////////////////////////////////////

  public void SetActive(bool theValue) {
    if (theValue != itsActiveFlag) {
      itsActiveFlag = theValue;

      if (theValue == true) {
        // Random.Range with int arguments excludes the maximum, so this yields 0 to 3. The
        // direction is chosen again only on a change from inactive to active.
        itsDirection = (itsInitDirection < 0) ? UnityEngine.Random.Range (0, itsEulerTable.Length) : itsInitDirection;
        itsTransform.localEulerAngles = itsEulerTable [itsDirection];
      }

      itsRenderer.enabled = theValue;
    }
  }


  /// <summary>
  /// Expects a value from 0 to 3, which is used directly as a table index.
  /// </summary>
  public void SetDirection(int theValue) {
    if (theValue != itsDirection) {
      itsDirection = theValue;
      itsTransform.localEulerAngles = itsEulerTable [theValue];
    }
  }


  public int RefDirection() {
    return itsDirection;
  }


  public void SetInitDirection(int theValue) {
    itsInitDirection = theValue;
  }


  public void Setup(int theId) {
    itsId = theId;

    gameObject.name = "GameCell" + itsId.ToString ("D2");
    itsTransform = transform;
    itsRenderer = GetComponent <SpriteRenderer> ();
    itsRenderer.sprite = GameSpriteProvider.GetArrow();
    itsRenderer.enabled = false;
  }


}
