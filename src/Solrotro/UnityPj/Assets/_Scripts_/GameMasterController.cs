/*
 * Runs the game's menu and phase flow by reacting to button commands and to callbacks from the
 * field, the dialogs and the opening fader. Awake hooks those callbacks up, so control comes back
 * here when the opening fade closes, a game ends or a dialog closes. The itsGamePhase field is the
 * shared state: each handler sets it, and CommandQuit and DialogClosed branch on it. Each step
 * runs as a coroutine spaced by short waits, turning the four menu buttons on or off as it goes.
 */
using System.Collections;
using UnityEngine;

public class GameMasterController : MonoBehaviour {


  /// <summary>
  /// Phases advance INIT, OPENING, READY, RUN and back to READY after a game; ENDING and QUIT are
  /// only reached through CommandQuit.
  /// </summary>
  enum enumGamePhase {
    INIT,
    OPENING,
    READY,
    RUN,
    ENDING,
    QUIT
  }


  ///////////////////////////////////////////////////////////////////////////

  enumGamePhase itsGamePhase = enumGamePhase.INIT;


  [SerializeField] GameFieldController itsGameField;

  [SerializeField] UiButtonSwitcher    itsStartButton;
  [SerializeField] UiButtonSwitcher    itsPrefsButton;
  [SerializeField] UiButtonSwitcher    itsHelpButton;
  [SerializeField] UiButtonSwitcher    itsQuitButton;

  [SerializeField] GameScoreManager itsScoreManager;

  [SerializeField] TitleAction     itsGameTitle;
  [SerializeField] DialogManager    itsPrefsDialog;
  [SerializeField] DialogManager    itsHelpDialog;

  [SerializeField] OpeningFader      itsOpeningFader;
  [SerializeField] CameraBackgroundFader itsMarginFader;


  ///////////////////////////////////////////////////////////////////////////

  void Awake() {
    // Registering in Awake means the callbacks are set before any Start method in the scene runs.
    itsGameField.SetDelegate(GameEnded);

    itsPrefsDialog.SetClosedDelegate(DialogClosed);
    itsHelpDialog .SetClosedDelegate(DialogClosed);

    itsOpeningFader.SetDelegate (OpeningFaderStarted, OpeningFaderClosed);
}


  void OpeningFaderStarted() {
    itsGameTitle.ShowTitle();
    itsScoreManager.ShowRecord();

    itsMarginFader.FadeColor (new Color32(187, 204, 187, 255), 0.4f);
}


  void OpeningFaderClosed() {
    itsGamePhase = enumGamePhase.OPENING;
    StartCoroutine (StartSequence());
}


  IEnumerator StartSequence() {
    // The buttons and mouse dispatcher stay off until this short wait passes, and only then does
    // the phase become READY.
    yield return new WaitForSeconds (0.1f);

    GetComponent <MouseClickDispatcher>().SetActive(true);

    itsStartButton.SetInteractable(true);
    itsPrefsButton.SetInteractable(true);
    itsHelpButton .SetInteractable(true);
    itsQuitButton .SetInteractable(true);

    itsGamePhase = enumGamePhase.READY;
}


  public void CommandStart() {
    // The phase turns RUN at once, before the coroutine runs, so a quit pressed during the start
    // delay takes the abort path.
    itsGamePhase = enumGamePhase.RUN;
    StartCoroutine (GameStartSequence());
}


  IEnumerator GameStartSequence() {
    yield return null;

    itsStartButton.SetInteractable(false);

    yield return new WaitForSeconds (0.1f);

    itsGameTitle.HideTitle();
    itsScoreManager.HideRecord();

    yield return new WaitForSeconds (0.1f);

    itsGameField.GameStart();
}


  public void CommandPrefs() {
    StartCoroutine (PrefsOpenSequence());
}

  /// <summary>
  /// The phase is left unchanged here, so DialogClosed can tell whether a game was in progress.
  /// </summary>
  IEnumerator PrefsOpenSequence() {
    yield return null;

    itsStartButton.SetInteractable(false);
    itsPrefsButton.SetInteractable(false);
    itsHelpButton .SetInteractable(false);
    itsQuitButton .SetInteractable(false);

    itsPrefsDialog.OpenDialog ();
}


  public void CommandHelp() {
    StartCoroutine (HelpOpenSequence());
}


  IEnumerator HelpOpenSequence() {
    yield return null;

    itsStartButton.SetInteractable(false);
    itsPrefsButton.SetInteractable(false);
    itsHelpButton .SetInteractable(false);
    itsQuitButton .SetInteractable(false);

    itsHelpDialog.OpenDialog ();
}


  public void CommandQuit() {
    // For example, a quit in READY waits 0.5 seconds and exits, and a quit in RUN aborts and
    // cleans the field first. INIT, OPENING, ENDING or QUIT exit at once, so a second quit press
    // skips the remaining waits.
    if (itsGamePhase == enumGamePhase.READY) {
      itsGamePhase = enumGamePhase.ENDING;
      StartCoroutine (GameQuitSequence());

    } else if (itsGamePhase == enumGamePhase.RUN) {
      itsGamePhase = enumGamePhase.ENDING;
      StartCoroutine (GameAbortSequence());

    } else {
      ApplicationQuit();
    }
}


  IEnumerator GameQuitSequence() {
    yield return null;

    itsStartButton.SetInteractable(false);
    itsPrefsButton.SetInteractable(false);
    itsHelpButton .SetInteractable(false);
    itsQuitButton .SetInteractable(false);

    yield return new WaitForSeconds (0.5f);

    ApplicationQuit();
}


  IEnumerator GameAbortSequence() {
    yield return null;

    itsStartButton.SetInteractable(false);
    itsPrefsButton.SetInteractable(false);
    itsHelpButton .SetInteractable(false);
    itsQuitButton .SetInteractable(false);

    yield return new WaitForSeconds (0.1f);

    itsGameField.GameAbort ();

    // One frame passes between the abort and the cleanup of the field.
    yield return null;

    itsGameField.CleanField ();

    yield return new WaitForSeconds (0.4f);

    ApplicationQuit();
}


  void ApplicationQuit() {
    itsGamePhase = enumGamePhase.QUIT;

      // Application.Quit does nothing inside the editor, so the editor only logs the request.
      if (Application.isEditor == true) {
        print ("QUIT");

      }else {
        Application.Quit();
      }
  }


  ///////////////////////////////////////////////////////////////////////////

  void GameEnded() {
    StartCoroutine (GameEndSequence());
  }


  IEnumerator GameEndSequence() {
    // The phase stays RUN during these waits, so a quit pressed now still goes through the abort
    // path.
    yield return new WaitForSeconds (1.0f);

    AudioClipPlayer.PlayGameEnd();
    itsGameField.CleanField();

    yield return new WaitForSeconds (0.1f);

    itsGameTitle.ShowTitle();
    itsScoreManager.ShowRecord();

    yield return new WaitForSeconds (0.1f);

    itsStartButton.SetInteractable(true);
    itsGamePhase = enumGamePhase.READY;
}


  void DialogClosed() {
    // If a dialog closes while a game is running, the Start button stays disabled and the other
    // three come back on.
    itsStartButton.SetInteractable(itsGamePhase != enumGamePhase.RUN);
    itsPrefsButton.SetInteractable(true);
    itsHelpButton .SetInteractable(true);
    itsQuitButton .SetInteractable(true);
  }


}
