/*
 * Moves the ball one grid step at a time in one of four directions, and places it between grid
 * points each frame. After each completed step it reports the new step position and the old and
 * new directions through the step callback, which is expected to call NextMove to choose the
 * direction after that. A next direction of -1 ends the run: the ball returns to its base
 * position, the end sound plays and the end callback receives the final step position. SetDelegate
 * must be called before StartMove, because both callbacks are invoked without a null check.
 */
using System;
using UnityEngine;

public class GameBallMotor : MonoBehaviour {


  ///////////////////////////////////////////////////////////////////////////

  Transform itsTransform;
  Vector3 itsStepPosition;
  Vector3 itsBasePosition;
  /// <summary>
  /// -1 means idle; 0 to 3 index itsMoveVector, which is up, right, down and left in local x and y.
  /// </summary>
  int itsMoveDirection = -1;
  int itsNextDirection = -1;
  /// <summary>
  /// The fraction of the current step already covered, from 0 up to 1; itsSpeed is measured in
  /// steps per second.
  /// </summary>
  float itsMoveRate;
  float itsSpeed = 2.0f;

  readonly Vector3 [] itsMoveVector =
{
    new Vector3( 0f,  1f, 0f),
    new Vector3( 1f,  0f, 0f),
    new Vector3( 0f, -1f, 0f),
    new Vector3(-1f,  0f, 0f),
  };


  ///////////////////////////////////////////////////////////////////////////

  Action<Vector3, int, int> itsMoveStepSignal;
  Action <Vector3>   itsMoveEndSignal;


  ///////////////////////////////////////////////////////////////////////////

  void Awake() {
    itsTransform = transform;
    itsBasePosition = itsTransform.position;
  }


  void Update() {
    if (0 > itsMoveDirection) return;

    itsMoveRate += itsSpeed * Time.deltaTime;

    // At most one step completes per frame. Going straight keeps the overshoot, so 0.9 + 0.3 = 1.2
    // leaves 0.2. A turn or a stop restarts at 0, so the ball always starts a turn exactly on a
    // grid point.
    if (1.0f <= itsMoveRate) {

            int lastDirection = itsMoveDirection;

            itsStepPosition += itsMoveVector [itsMoveDirection];

            if (itsNextDirection == itsMoveDirection) {
                itsMoveRate -= 1.0f;
            } else {
                itsMoveRate = 0f;
                itsMoveDirection = itsNextDirection;
            }

            if (0 <= itsMoveDirection) {
                itsTransform.localPosition = itsStepPosition + itsMoveVector [itsMoveDirection] * itsMoveRate;
                // The callback runs after itsMoveDirection has switched, so it sees the direction
                // of the step now starting and sets itsNextDirection for the step after it.
                itsMoveStepSignal (itsStepPosition, lastDirection, itsMoveDirection);

            } else {
                itsTransform.position = itsBasePosition;
                AudioClipPlayer.PlayMoveEnd ();
                itsMoveEndSignal (itsStepPosition);
            }

    } else {
            itsTransform.localPosition = itsStepPosition + itsMoveVector [itsMoveDirection] * itsMoveRate;
    }
  }


  ///////////////////////////////////////////////////////////////////////////

  public void StartMove(Vector2 thePosition, int theDirection) {
    itsStepPosition = thePosition;
    itsTransform.localPosition = thePosition;
    itsMoveDirection = theDirection;
    itsMoveRate = 0f;
    AudioClipPlayer.PlayMoveStart();
    // Reports the start point with last direction -1, so the receiver can choose the direction to
    // take once the first step is done.
    itsMoveStepSignal (thePosition, -1, theDirection);
  }


  public void NextMove(int theNextDirection) {
    itsNextDirection = theNextDirection;
  }


  public void SetMoveSpeed(int theValue) {
    // A value of 1 gives 1 step per second, 3 gives 2 (the default) and 5 gives 4; each increase
    // of 2 doubles the speed.
    itsSpeed = Mathf.Pow (2f, (theValue - 1) * 0.5f);
  }


  /// <summary>
  /// Stops the ball without the end sound and without the end callback.
  /// </summary>
  public void AbortMotor() {
    itsTransform.position = itsBasePosition;
    itsMoveDirection = -1;
  }


  public void SetDelegate(Action <Vector3, int, int> theMoveStepSignal, Action <Vector3>  theMoveEndSignal) {
    itsMoveStepSignal = theMoveStepSignal;
    itsMoveEndSignal  = theMoveEndSignal;
  }


}
