/*
 * Runs the board: an 8x8 grid of arrow cells ringed by 32 numbered terminals, each set cloned from
 * a single template at wake. Clicking an open terminal launches the ball inward. At each grid
 * point, BallStep turns the cell just entered to the direction the ball arrived with, then reads
 * the arrow of the next cell ahead to steer the ball, until the path leaves the grid. BallEnd
 * scores the move by the exit terminal's ring distance from the start terminal and closes the exit
 * terminal; the game ends when no terminal is open. All score bookkeeping is passed to the score
 * manager.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameFieldController : MonoBehaviour {


  ///////////////////////////////////////////////////////////////////////////

  GameTerminalController [] itsTerminal = new GameTerminalController [32];
  GameCellController     [] itsCell     = new GameCellController     [64];

  /// <summary>
  /// The ball's start point for each terminal, in the ball's grid coordinates: x runs from 0 to 9
  /// and y from 0 down to -9. Cells occupy 1 to 8 on both axes, so every start point lies on the
  /// border just outside a cell.
  /// </summary>
  readonly Vector2 [] itsStartPosTable = {
      new Vector2 ( 1f,  0f),  new Vector2 ( 2f,  0f),  new Vector2 ( 3f,  0f),  new Vector2 ( 4f,  0f),
      new Vector2 ( 5f,  0f),  new Vector2 ( 6f,  0f),  new Vector2 ( 7f,  0f),  new Vector2 ( 8f,  0f),
      new Vector2 ( 9f, -1f),  new Vector2 ( 9f, -2f),  new Vector2 ( 9f, -3f),  new Vector2 ( 9f, -4f),
      new Vector2 ( 9f, -5f),  new Vector2 ( 9f, -6f),  new Vector2 ( 9f, -7f),  new Vector2 ( 9f, -8f),
      new Vector2 ( 8f, -9f),  new Vector2 ( 7f, -9f),  new Vector2 ( 6f, -9f),  new Vector2 ( 5f, -9f),
      new Vector2 ( 4f, -9f),  new Vector2 ( 3f, -9f),  new Vector2 ( 2f, -9f),  new Vector2 ( 1f, -9f),
      new Vector2 ( 0f, -8f),  new Vector2 ( 0f, -7f),  new Vector2 ( 0f, -6f),  new Vector2 ( 0f, -5f),
      new Vector2 ( 0f, -4f),  new Vector2 ( 0f, -3f),  new Vector2 ( 0f, -2f),  new Vector2 ( 0f, -1f)
  };

  /// <summary>
  /// Maps an exit point to its terminal, indexed by -y*10 + x over the 10x10 grid. -1 marks corners
  /// and interior points, which are never exits. For example, (9,-1) gives index 19, which is
  /// terminal 8.
  /// </summary>
  readonly int [] itsEndTerminalTable = {
      -1,   0,   1,   2,   3,   4,   5,   6,   7,  -1,  31,  -1,  -1,  -1,  -1,  -1,  -1,  -1,  -1,   8,
      30,  -1,  -1,  -1,  -1,  -1,  -1,  -1,  -1,   9,  29,  -1,  -1,  -1,  -1,  -1,  -1,  -1,  -1,  10,
      28,  -1,  -1,  -1,  -1,  -1,  -1,  -1,  -1,  11,  27,  -1,  -1,  -1,  -1,  -1,  -1,  -1,  -1,  12,
      26,  -1,  -1,  -1,  -1,  -1,  -1,  -1,  -1,  13,  25,  -1,  -1,  -1,  -1,  -1,  -1,  -1,  -1,  14,
      24,  -1,  -1,  -1,  -1,  -1,  -1,  -1,  -1,  15,  -1,  23,  22,  21,  20,  19,  18,  17,  16,  -1
  };


  ///////////////////////////////////////////////////////////////////////////

  [SerializeField] GameObject itsGameBall;
  [SerializeField] GameObject itsBaseTerminal;
  [SerializeField] GameObject itsBaseCell;

  GameBallMotor       itsBallMotor;
  [SerializeField] GameScoreManager itsScoreManager;

  Action itsGameEndSignal;


  ///////////////////////////////////////////////////////////////////////////

  void Awake() {
    itsBallMotor = itsGameBall.GetComponent <GameBallMotor> ();

    Transform parentTransform = itsBaseTerminal.transform.parent;
    itsTerminal [ 0] = itsBaseTerminal.GetComponent <GameTerminalController> ();
    // The template itself becomes terminal 0 and keeps its own placement. Its Setup also loads the
    // number sprites shared by all terminals, so it must run before any number is shown.
    itsTerminal [ 0].Setup (0);
    GameObject terminalObject;
    for (int terminalIndex =  1; terminalIndex <  8; terminalIndex ++) {
      terminalObject = Instantiate (itsBaseTerminal, parentTransform);
      terminalObject.transform.localPosition = new Vector3 (-3.5f + terminalIndex, 4.5f, 0f);
      itsTerminal [terminalIndex] = terminalObject.GetComponent <GameTerminalController> ();
      itsTerminal [terminalIndex].Setup (terminalIndex);
      }
    for (int terminalIndex =  8; terminalIndex < 16; terminalIndex ++) {
      terminalObject = Instantiate (itsBaseTerminal, parentTransform);
      terminalObject.transform.localPosition = new Vector3 (4.5f, 11.5f - terminalIndex, 0f);
      itsTerminal [terminalIndex] = terminalObject.GetComponent <GameTerminalController> ();
      itsTerminal [terminalIndex].Setup (terminalIndex);
      }
    for (int terminalIndex = 16; terminalIndex < 24; terminalIndex ++) {
      terminalObject = Instantiate (itsBaseTerminal, parentTransform);
      terminalObject.transform.localPosition = new Vector3 ( 19.5f - terminalIndex, -4.5f, 0f);
      itsTerminal [terminalIndex] = terminalObject.GetComponent <GameTerminalController> ();
      itsTerminal [terminalIndex].Setup (terminalIndex);
      }
    for (int terminalIndex = 24; terminalIndex < 32; terminalIndex ++) {
      terminalObject = Instantiate (itsBaseTerminal, parentTransform);
      terminalObject.transform.localPosition = new Vector3(-4.5f, -27.5f + terminalIndex, 0f);
      itsTerminal [terminalIndex] = terminalObject.GetComponent <GameTerminalController> ();
      itsTerminal [terminalIndex].Setup (terminalIndex);
      }

    parentTransform = itsBaseCell.transform.parent;
    itsCell [ 0] = itsBaseCell.GetComponent <GameCellController> ();
    itsCell [ 0].Setup (0);
    GameObject cellObject;
    for (int cellIndex =  1; cellIndex < 64; cellIndex ++) {
      cellObject = Instantiate (itsBaseCell, parentTransform);
      // The column is cellIndex % 8 and the row is cellIndex / 8, so cell 10 sits at (-1.5, 2.5)
      // in the parent.
      cellObject.transform.localPosition = new Vector3 (-3.5f + (cellIndex % 8), 3.5f - (cellIndex / 8), 0f);
      itsCell[cellIndex] = cellObject.GetComponent<GameCellController> ();
      itsCell[cellIndex].Setup (cellIndex);
      }

    // Border cells get fixed arrows pointing inward: the top row points down (2), the right column
    // left (3), the bottom row up (0) and the left column right (1). Each corner is set once, so
    // cell 0 points down and cell 56 points right. Interior cells stay random.
    for (int cellIndex = 0; cellIndex < 7; cellIndex ++) {
      itsCell [cellIndex].SetInitDirection(2);
      itsCell [cellIndex * 8 + 7].SetInitDirection (3);
      itsCell [63 - cellIndex].SetInitDirection(0);
      itsCell [63 - cellIndex * 8 - 7].SetInitDirection (1);
    }

    itsBallMotor.SetDelegate (BallStep, BallEnd);
    GameTerminalController.SetDelegate (TerminalClicked);
  }


  ///////////////////////////////////////////////////////////////////////////

  public void GameStart() {
    StartCoroutine (GameStartSequence ());
  }


  IEnumerator GameStartSequence() {
    // Waits one frame before opening the board.
    yield return null;

    for (int terminalIndex = 0; terminalIndex < itsTerminal.Length; terminalIndex ++) {
      // Open is set before ready, because SetTerminalReady only updates the click receiver of an
      // open terminal.
      itsTerminal [terminalIndex].SetTerminalOpen (true);
      itsTerminal [terminalIndex].SetTerminalReady (true);
    }
    for (int cellIndex = 0; cellIndex < itsCell.Length; cellIndex ++) {
      itsCell [cellIndex].SetActive (true);
    }

    itsScoreManager.GameStart();
  }


  /// <summary>
  /// Only the launch signal arrives at a border point, so there the target is the adjacent inward
  /// cell; for example, (0,-3) gives cell 16. Inside the grid, the position becomes a cell index,
  /// and the neighbour in the outgoing direction is looked up. A result of -1 means the ball would
  /// leave the grid, so the motor is told to stop after this step.
  /// </summary>
  void BallStep(Vector3 thePosition, int theLastDirection, int theNextDirection) {
    int pointX = Mathf.RoundToInt (thePosition.x);
    int pointY = Mathf.RoundToInt (thePosition.y) * -1;

    int cellIndex;
    if (pointX < 1) {
      cellIndex = (pointY - 1) * 8;
    } else if (8 < pointX) {
      cellIndex = pointY * 8 - 1;
    } else if (pointY < 1) {
      cellIndex = pointX - 1;
    } else if (8 < pointY) {
      cellIndex = 55 + pointX;
    } else {
      cellIndex = (pointY - 1) * 8 + (pointX - 1);

      // theLastDirection is never -1 here, because the only signal carrying -1 comes from
      // StartMove at a border point.
      itsCell [cellIndex].SetDirection (theLastDirection);

      switch (theNextDirection) {
        case 0:  cellIndex = (cellIndex >  7     ) ?  cellIndex - 8 : -1;  break;
        case 1:  cellIndex = (cellIndex % 8 != 7 ) ?  cellIndex + 1 : -1;  break;
        case 2:  cellIndex = (cellIndex < 56     ) ?  cellIndex + 8 : -1;  break;
        case 3:  cellIndex = (cellIndex % 8 !=  0) ?  cellIndex - 1 : -1;  break;
      }
    }

    if (0 <= cellIndex) {
      itsBallMotor.NextMove (itsCell [cellIndex].RefDirection());
    } else {
      itsBallMotor.NextMove (-1);
    }

    // Counted on every signal, including the launch. MoveStart sets the count to -1, so it ends up
    // equal to the number of cells entered.
    itsScoreManager.MoveStep();
  }


  void BallEnd(Vector3 thePosition) {
    int pointX = Mathf.RoundToInt (thePosition.x);
    int pointY = Mathf.RoundToInt (thePosition.y) * -1;

    // The terminal's number is read before the loop below resets every number to 0.
    GameTerminalController terminal = itsTerminal [ itsEndTerminalTable [pointY * 10 + pointX] ];
    itsScoreManager.MoveEnd (terminal.RefNumber());
    // A launch already closes the start terminal, so each move closes up to two terminals; closing
    // one that is already closed changes nothing.
    terminal.SetTerminalOpen (false);

    for (int terminalIndex = 0; terminalIndex < itsTerminal.Length; terminalIndex ++) {
      itsTerminal [terminalIndex].SetTerminalNumber (0);
      // Being ready re-enables clicks only on terminals that are still open.
      itsTerminal [terminalIndex].SetTerminalReady (true);
    }

    bool gameEndFlag = true;
    for (int terminalIndex = 0; terminalIndex < itsTerminal.Length; terminalIndex ++) {
      if(itsTerminal [terminalIndex].RefOpen() == true) {
          gameEndFlag = false;
          break;
      }
    }
    if (gameEndFlag == true) {
      itsScoreManager.GameEnd();
      itsGameEndSignal();
    }
  }


  ///////////////////////////////////////////////////////////////////////////

  void TerminalClicked(int theId) {
    for (int terminalIndex = 0; terminalIndex < itsTerminal.Length; terminalIndex ++) {
      // The number is the distance around the 32-terminal ring, from 0 to 16. With theId 0,
      // terminal 31 gets 16 - |16 - 31| = 1 and terminal 16 gets 16. The clicked terminal gets 0,
      // which hides its number.
      itsTerminal [terminalIndex].SetTerminalNumber (16 - Mathf.Abs (16 - Mathf.Abs (terminalIndex - theId)));
      itsTerminal [terminalIndex].SetTerminalReady (false);
    }

    itsScoreManager.MoveStart();

    itsTerminal[theId].SetTerminalOpen(false);
    // (theId / 8 + 2) % 4 points inward from each side: top terminals move down (2), right
    // terminals left (3), bottom terminals up (0) and left terminals right (1).
    itsBallMotor.StartMove (itsStartPosTable [theId], (theId / 8 + 2) % 4);
  }


  /// <summary>
  /// Deactivated cells choose new random arrows the next time they are activated.
  /// </summary>
  public void CleanField() {
      for (int cellIndex = 0; cellIndex < itsCell.Length; cellIndex ++) {
        itsCell [cellIndex].SetActive (false);
      }

      for (int terminalIndex = 0; terminalIndex < itsTerminal.Length; terminalIndex ++) {
        itsTerminal [terminalIndex].SetTerminalOpen (false);
      }
  }


  ///////////////////////////////////////////////////////////////////////////

  public void GameAbort() {
    // Stops the ball without BallEnd, so the exit terminal is neither scored nor closed.
    itsBallMotor.AbortMotor();
    itsScoreManager.GameAbort();
  }


  /// <summary>
  /// Must be set before the last terminal closes, because BallEnd invokes it without a null check.
  /// </summary>
  public void SetDelegate(Action theGameEndSignal) {
    itsGameEndSignal = theGameEndSignal;
  }


}
