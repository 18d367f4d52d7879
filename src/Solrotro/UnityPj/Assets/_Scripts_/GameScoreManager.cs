/*
 * Keeps the running score and a seven-entry high-score table, saved as packed bits through
 * UserDataManager. A move scores the number of cells crossed times the exit terminal's distance.
 * The field controller calls GameStart, then MoveStart, MoveStep and MoveEnd for each move, and
 * GameEnd once no terminal is open. ShowRecord then displays the table, with a marker on the new
 * score's place.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScoreManager : MonoBehaviour {


  ///////////////////////////////////////////////////////////////////////////

  int itsScore;
  int itsMoveStep;

  int [] itsRecord;
  /// <summary>
  /// The rank of the last game's score in the table, from 0 to 6; 8 means it is not ranked.
  /// </summary>
  int itsRecordIndex = 8;

  Transform itsRecordIndexTransform;
  Vector3   itsRecordIndexPosition;


  [SerializeField] NumberDisplay [] itsRecordDisplay = new NumberDisplay [7];
  [SerializeField] Image    [] itsScoreLabel    = new Image    [4];
  [SerializeField] NumberDisplay    itsStepDisplay;
  [SerializeField] NumberDisplay    itsDistanceDisplay;
  [SerializeField] NumberDisplay    itsScoreDisplay;
  [SerializeField] NumberDisplay    itsRecordDisplayC;
  [SerializeField] UserDataManager  itsUserData;


  ///////////////////////////////////////////////////////////////////////////

  void Awake() {
    itsRecordIndexTransform = itsScoreLabel [2].transform;
    itsRecordIndexPosition = itsRecordIndexTransform.localPosition;
  }


  /// <summary>
  /// The saved data is 17 bytes, read as eight fields of width 17 at offsets cnt*17. A 17-bit field
  /// holds up to 131071, which covers the 99999 cap. Entries must strictly decrease, starting below
  /// 100000. The first entry that does not is set to 0, and because that makes prevValue 0, every
  /// entry after it becomes 0 too. Null data or any other length leaves an all-zero table.
  /// </summary>
  void Start() {
    byte [] userData = itsUserData.ReadBytes();
    if (userData != null && userData.Length == 17) {
      int prevValue = 100000;
      itsRecord = new int [8];
      for (int cnt = 0; cnt < 8; cnt ++) {
        itsRecord[cnt] = BitArrayUtil.GetInt (userData, cnt * 17, 17);
        if (prevValue <= itsRecord[cnt]) {
          itsRecord[cnt] = 0;
        }
        prevValue = itsRecord[cnt];
      }
    }

    if (itsRecord == null) {
      itsRecord = new int [ 8 ];
    }
  }


  ///////////////////////////////////////////////////////////////////////////

  public void GameStart () {
    itsScore = 0;
    itsRecordIndex = 8;

    itsStepDisplay    .ResetValue();
    itsDistanceDisplay.ResetValue();
    itsScoreDisplay   .SetValue (itsScore);

    itsScoreLabel [0].enabled = true;
    itsScoreLabel [2].enabled = false;
    itsScoreLabel [3].enabled = false;
  }


  public void MoveStart() {
    itsMoveStep = -1;

    itsStepDisplay    .ResetValue ();
    itsDistanceDisplay.ResetValue ();
    itsScoreLabel [1].enabled = false;
  }


  public void MoveStep() {
    itsMoveStep ++;
    itsStepDisplay.SetValue (itsMoveStep);
  }


  /// <summary>
  /// For example, crossing 5 cells to a terminal 3 away adds 15.
  /// </summary>
  public void MoveEnd(int theDistance) {
    itsScore += itsMoveStep * theDistance;

    itsDistanceDisplay.SetValue (theDistance);
    itsScoreDisplay   .SetValue (itsScore);
    itsScoreLabel [1].enabled = true;
  }


  public void GameEnd() {
    // The cap keeps the saved value within its 17-bit field and below the 100000 check made on
    // load.
    if (99999 < itsScore) {
      itsScore = 99999;
    }

    // Scans ranks 0 to 6 of the descending table. A higher score is inserted: entries from i to 6
    // shift down one place, with the one at 6 moving into slot 7, and all eight are saved. A tie
    // only marks the rank and saves nothing. For example, with a table of 500, 300, 100, a score
    // of 400 takes rank 1 and a score of 300 ties at rank 1.
    for (int i = 0; i < 7; i ++) {
      if (itsRecord [i] < itsScore) {
          int j;
          if (i < 7) {
            for (j = 7 - 1; i <= j; j --) {
              itsRecord [j + 1] = itsRecord [j];
            }
          }
          itsRecord [i] = itsScore;
          itsRecordIndex = i;
          
          byte [] userData = new byte [17];
          for (j = 0; j < 8; j ++) {
            BitArrayUtil.SetInt (userData, j * 17, 17, itsRecord[j]);
          }
          itsUserData.WriteBytes (userData);
          break;
      } else if (itsRecord [i] == itsScore) {
          itsRecordIndex = i;
          break;
      }
    }
  }


  /// <summary>
  /// Zero entries count as empty. A ranked score moves the marker to y = 50 - 25·rank, so 50 for
  /// rank 0 and -100 for rank 6. An unranked positive score is shown in a separate display, with
  /// the marker at -130.
  /// </summary>
  public void ShowRecord() {
    for (int i = 0; i < 7; i ++) {
      if (0 < itsRecord [i]) {
        itsRecordDisplay [i].SetValue (itsRecord [i]);
      } else {
        itsRecordDisplay [i].CancelValue (99);
      }
    }
    if (itsRecordIndex < 7) {
        itsRecordIndexPosition.y = 50f - itsRecordIndex * 25f;
        itsRecordIndexTransform.localPosition = itsRecordIndexPosition;
        itsScoreLabel [2].enabled = true;
    } else if (0 < itsScore) {
      itsRecordDisplayC.SetValue (itsScore);
      itsRecordIndexPosition.y = -130f;
      itsRecordIndexTransform.localPosition = itsRecordIndexPosition;
      itsScoreLabel [2].enabled = true;
    }

    itsStepDisplay    .ResetValue ();
    itsDistanceDisplay.ResetValue ();
    itsScoreDisplay   .ResetValue ();
    itsScoreLabel [0].enabled = false;
    itsScoreLabel [1].enabled = false;
    itsScoreLabel [3].enabled = true;
  }


  public void HideRecord() {
    for (int i = 0; i < 7; i ++) {
      itsRecordDisplay [i].ResetValue();
    }
    itsRecordDisplayC.ResetValue();
    itsScoreLabel [2].enabled = false;
    itsScoreLabel [3].enabled = false;
  }


  public void GameAbort() {
    itsScore = 0;

    itsStepDisplay    .ResetValue ();
    itsDistanceDisplay.ResetValue ();
    itsScoreDisplay   .ResetValue ();
    itsScoreLabel [0].enabled = false;
    itsScoreLabel [1].enabled = false;
  }


}
