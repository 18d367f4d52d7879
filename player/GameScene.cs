// The player's scene: it does Unity's part for this game and no more. It builds the scene in code as the
// scene file would hold it (../shared/SCENE.md) with blank placeholder art, runs frames, turns commands
// into the user's clicks and prints what the scene shows as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameScene
{
    /// <summary>
    /// The three window sizes offered by the size toggles, in toggle order; Screen prints each one
    /// as width x height, and ScreenSizeSelectorTg gets this same array.
    /// </summary>
    private static readonly Vector2[] itsScreenSizes = { new Vector2(640f, 480f), new Vector2(960f, 720f), new Vector2(1280f, 960f) };

    /// <summary>
    /// Set by the Application.quitting handler; it ends RunUntilQuiet's loop and the read loop in
    /// Program.
    /// </summary>
    public bool isQuit;
    /// <summary>
    /// The parent of the terminals, not a terminal itself, so Click and Screen see every child it
    /// holds when they run.
    /// </summary>
    public readonly Transform itsTerminals;
    public readonly GameScoreManager itsScoreManager;
    /// <summary>
    /// Maps a command key such as "start", "speed", "size2" or "prefs close" to its control;
    /// MakeButton, MakeSlider and the toggle loop fill it, and Press and Screen read it. A repeated
    /// key replaces the earlier control.
    /// </summary>
    private readonly Dictionary<string, Selectable> itsControls = new Dictionary<string, Selectable>();
    private readonly Camera itsCamera;
    private readonly AudioSource itsAudio;
    private readonly Transform itsBall;
    private readonly Transform itsCells;
    private readonly SpriteRenderer itsTitle;
    private readonly GameObject itsVersion;
    /// <summary>
    /// The step, distance and score displays, in that order, with 4, 2 and 5 digit places.
    /// </summary>
    private readonly NumberDisplay[] itsNumbers;
    /// <summary>
    /// Eight five-place displays: indexes 0–6 for ranks 1–7 and index 7 for "C".
    /// </summary>
    private readonly NumberDisplay[] itsRecords;
    /// <summary>
    /// Labels 1–4; the first two sit in the score group and the last two in the record group.
    /// Screen takes the fourth as the sign that records are shown and the third's y position as the
    /// rank marker.
    /// </summary>
    private readonly Image[] itsLabels;
    private readonly GameObject itsPrefsCanvas;
    private readonly GameObject itsHelpCanvas;
    private readonly Text itsSpeedText;
    private readonly Text itsVolumeText;
    /// <summary>
    /// The length, 3, must match itsScreenSizes, which the toggle loop and Screen index together.
    /// </summary>
    private readonly Toggle[] itsSizeToggles = new Toggle[3];
    private readonly Image itsHelpDisplay;

    // Builds the whole scene under an inactive root, sets the fields and events, then activates it
    public GameScene()
    {
        EngineHost.Reset();
        Application.quitting += () => isQuit = true;
        // The version comes from the informational version attribute of the assembly holding
        // GameMasterController; that attribute must exist, or GetCustomAttribute returns null and
        // this line throws.
        Application.version = typeof(GameMasterController).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
        UnityEngine.Screen.currentResolution = new Resolution { width = 1920, height = 1080 };
        GameObject theRoot = new GameObject("Scene");
        // Components are added while the root is inactive, so in Unity terms no Awake or OnEnable
        // runs before the reflected fields are set; the root is activated at the end of the
        // constructor.
        theRoot.SetActive(false);

        GameObject theProviders = Make("SpriteProvider", theRoot);
        // Each provider gets a new texture of the size shown, written into its private field just
        // as a scene file would set it.
        Set(theProviders.AddComponent<GameSpriteProvider>(), "itsBaseTexture", new Texture2D(512, 512));
        Set(theProviders.AddComponent<DialogSpriteProvider>(), "itsBaseTexture", new Texture2D(512, 512));
        Set(theProviders.AddComponent<HelpSpriteProvider>(), "itsAlphaTexture", new Texture2D(960, 1024));

        itsCamera = Make<Camera>("Main Camera", theRoot);
        // An orthographic size of 6 gives a view 12 world units tall, enough for the 10×10 field
        // whose positions run from -4.5 to 4.5.
        itsCamera.orthographicSize = 6f;
        itsCamera.backgroundColor = new Color(0f, 0f, 0f);
        CameraBackgroundFader theMarginFader = itsCamera.gameObject.AddComponent<CameraBackgroundFader>();
        UserDataManager theUserData = Make<UserDataManager>("UserData", theRoot);

        GameObject theMasterObject = Make("GameMaster", theRoot);
        GameMasterController theMaster = theMasterObject.AddComponent<GameMasterController>();
        Set(theMasterObject.AddComponent<MouseClickDispatcher>(), "itsHandCursor", new Texture2D(32, 32));
        itsAudio = theMasterObject.AddComponent<AudioSource>();
        AudioClipPlayer theClips = theMasterObject.AddComponent<AudioClipPlayer>();
        // Each name gives two field names; for example, "MoveStart" sets itsMoveStartClip and sets
        // itsMoveStartVolume to 0.5. A name with no matching field makes Set throw.
        foreach ((string theClip, float theClipVolume) in new[] { ("MoveStart", 0.5f), ("MoveEnd", 0.5f), ("GameEnd", 0.8f) })
        {
            Set(theClips, "its" + theClip + "Clip", new AudioClip { name = theClip });
            Set(theClips, "its" + theClip + "Volume", theClipVolume);
        }

        GameObject theField = Make("GameField", theRoot);
        GameFieldController theFieldController = theField.AddComponent<GameFieldController>();
        theField.AddComponent<GameFieldSetup>();
        GameObject theFrame = Make("FieldFrame", theField);
        foreach (string theName in new[] { "FrameUL", "FrameU", "FrameUR", "FrameL", "FrameR", "FrameDL", "FrameD", "FrameDR" })
        {
            Make<SpriteRenderer>(theName, theFrame);
        }
        // The ball sits under BallLink at (-4.5, 4.5), which Put maps to the top-left grid cell,
        // and RunUntilQuiet counts the ball as at rest when its local position is exactly (0, 0).
        GameObject theBall = Make("GameBall", Make("BallLink", theField, -4.5f, 4.5f));
        theBall.AddComponent<SpriteRenderer>();
        GameBallMotor theMotor = theBall.AddComponent<GameBallMotor>();
        // Only one terminal and one cell are built, at (-3.5, 4.5) and (-3.5, 3.5); the field
        // controller receives them as its base objects, and Screen prints whatever children the
        // Terminals and Cells parents hold.
        GameObject theTerminal = Make("GameTerminal", Make("Terminals", theField), -3.5f, 4.5f);
        theTerminal.AddComponent<SpriteRenderer>();
        // The collider and the MouseClickReceiver let MouseClickDispatcher's OverlapPoint find
        // this terminal under the pointer.
        theTerminal.AddComponent<BoxCollider2D>();
        theTerminal.AddComponent<MouseClickReceiver>();
        theTerminal.AddComponent<GameTerminalController>();
        Make<SpriteRenderer>("TerminalNumber", theTerminal);
        GameObject theCell = Make("GameCell", Make("Cells", theField), -3.5f, 3.5f);
        theCell.AddComponent<SpriteRenderer>();
        theCell.AddComponent<GameCellController>();
        itsBall = theBall.transform;
        itsTerminals = theTerminal.transform.parent;
        itsCells = theCell.transform.parent;

        GameObject theTitle = Make("Title", theRoot);
        TitleAction theTitleAction = theTitle.AddComponent<TitleAction>();
        // Title1 starts disabled, and Screen prints the title line only once it is enabled.
        itsTitle = Make<SpriteRenderer>("Title1", theTitle);
        itsTitle.enabled = false;
        Make<SpriteRenderer>("Title2", theTitle).enabled = false;

        GameObject theUi = Make("GameUi", theRoot);
        theUi.AddComponent<UiSpriteSetup>();
        GameScoreManager theScore = itsScoreManager = theUi.AddComponent<GameScoreManager>();
        // The four main buttons start non-interactable, so Press answers "is disabled" until
        // something enables them.
        UiButtonSwitcher theStart = MakeButton("start", "StartButton", theUi, false, theMaster.CommandStart);
        UiButtonSwitcher thePrefsButton = MakeButton("prefs", "PrefsButton", theUi, false, theMaster.CommandPrefs);
        UiButtonSwitcher theHelpButton = MakeButton("help", "HelpButton", theUi, false, theMaster.CommandHelp);
        UiButtonSwitcher theQuit = MakeButton("quit", "QuitButton", theUi, false, theMaster.CommandQuit);
        // The version display starts inactive; Screen adds its text only once it is active.
        itsVersion = Make("VersionDisplay", theUi);
        itsVersion.AddComponent<Text>();
        itsVersion.SetActive(false);
        GameObject theScoreGroup = Make("ScoreGroup", theUi);
        itsNumbers = new[] { MakeNumber("StepDisplay", theScoreGroup, 4), MakeNumber("DistanceDisplay", theScoreGroup, 2), MakeNumber("ScoreDisplay", theScoreGroup, 5) };
        GameObject theRecordGroup = Make("RecordGroup", theUi);
        itsRecords = new[] { "1", "2", "3", "4", "5", "6", "7", "C" }.Select(n => MakeNumber("RecordDisplay" + n, theRecordGroup, 5)).ToArray();
        itsLabels = new[] { Make<Image>("ScoreLabel1", theScoreGroup), Make<Image>("ScoreLabel2", theScoreGroup), Make<Image>("ScoreLabel3", theRecordGroup), Make<Image>("ScoreLabel4", theRecordGroup) };
        // All four labels start hidden; Screen reads only their enabled flags and the third one's
        // position.
        Array.ForEach(itsLabels, l => l.enabled = false);

        GameObject thePrefs = Make("PrefsDialog", theRoot);
        DialogManager thePrefsDialog = thePrefs.AddComponent<DialogManager>();
        thePrefs.AddComponent<PrefsManager>();
        MoveSpeedSelector theSpeed = thePrefs.AddComponent<MoveSpeedSelector>();
        AudioVolumeSettingSd theVolume = thePrefs.AddComponent<AudioVolumeSettingSd>();
        ScreenSizeSelectorTg theSize = thePrefs.AddComponent<ScreenSizeSelectorTg>();
        thePrefs.AddComponent<PrefsUiSetup>();
        // MakeDialog returns the panel; its parent canvas's activeSelf tells Screen and the close
        // command whether Prefs is open.
        GameObject thePrefsPanel = MakeDialog("Prefs", thePrefs, thePrefsDialog);
        itsPrefsCanvas = thePrefsPanel.transform.parent.gameObject;
        Make<Image>("PrefsTitle", thePrefsPanel);
        Make<Image>("PrefsHelp", thePrefsPanel);
        GameObject theSpeedGroup = MakeGroup("MoveSpeedGroup", thePrefsPanel);
        theSpeed.itsGameBall = theMotor;
        // The speed slider runs from 1 to 7 in whole steps; the volume slider below runs from 0 to
        // 10.
        theSpeed.itsMoveSpeedSlider = MakeSlider("speed", "MoveSpeedSlider", theSpeedGroup, 1f, 7f, theSpeed.ChangeMoveSpeed);
        theSpeed.itsMoveSpeedDisplay = itsSpeedText = Make<Text>("MoveSpeedValue", theSpeedGroup);
        GameObject theVolumeGroup = MakeGroup("AudioVolumeGroup", thePrefsPanel);
        Set(theVolume, "itsAudioVolumeSlider", MakeSlider("volume", "AudioVolumeSlider", theVolumeGroup, 0f, 10f, theVolume.ChangeAudioVolume));
        Set(theVolume, "itsAudioVolumeDisplay", itsVolumeText = Make<Text>("AudioVolumeValue", theVolumeGroup));
        GameObject theSizeGroup = MakeGroup("WindowSizeGroup", thePrefsPanel);
        for (int i = 0; i < itsSizeToggles.Length; i++)
        {
            // A copy for each pass, so each listener keeps its own index; capturing i itself would
            // give every toggle the value 3 that i holds after the loop.
            int theIndex = i;
            Toggle theToggle = itsSizeToggles[i] = Make<Toggle>("SizeToggle" + (i + 1), theSizeGroup);
            theToggle.targetGraphic = Make<Image>("Background", theToggle.gameObject);
            theToggle.graphic = Make<Image>("Checkmark", theToggle.targetGraphic.gameObject);
            Make<Text>("Label", theToggle.gameObject).text = itsScreenSizes[i].x + "x" + itsScreenSizes[i].y;
            theToggle.interactable = false;
            // Any change, to on or to off, calls ChangeScreenSize with this toggle's index; the
            // new isOn value is ignored.
            theToggle.onValueChanged.AddListener(isOn => theSize.ChangeScreenSize(theIndex));
            // The keys are size1 to size3, which match what the "size N" command builds.
            itsControls["size" + (i + 1)] = theToggle;
        }
        Set(theSize, "itsScreenSize", itsScreenSizes);
        Set(theSize, "itsSizeToggle", itsSizeToggles);
        Set(theSize, "itsFitButton", MakeButton("fit", "FitButton", theSizeGroup, false, theSize.FitScreenSize).GetComponent<Button>());

        GameObject theHelp = Make("HelpDialog", theRoot);
        DialogManager theHelpDialog = theHelp.AddComponent<DialogManager>();
        HelpManager theHelpManager = theHelp.AddComponent<HelpManager>();
        theHelp.AddComponent<HelpUiSetup>();
        GameObject theHelpPanel = MakeDialog("Help", theHelp, theHelpDialog);
        itsHelpCanvas = theHelpPanel.transform.parent.gameObject;
        // Four page buttons, the only controls built interactable; "page 1" presses the first,
        // which calls MovePage(0).
        UiButtonSwitcher[] thePageButtons = new UiButtonSwitcher[4];
        for (int i = 0; i < thePageButtons.Length; i++)
        {
            int thePage = i;
            thePageButtons[i] = MakeButton("page" + (i + 1), "PageButton" + (i + 1), theHelpPanel, true, () => theHelpManager.MovePage(thePage));
        }
        Make<Image>("PageLineL", theHelpPanel);
        Make<Image>("PageLineR", theHelpPanel);
        itsHelpDisplay = Make<Image>("HelpDisplay", theHelpPanel);

        // One mask object, shared by both dialogs, starting inactive.
        GameObject theMask = Make("DialogMask", theRoot);
        Make<Image>("DialogMaskImage", theMask).color = new Color(0f, 0f, 0f);
        theMask.SetActive(false);
        GameObject theFader = Make("OpeningFader", theRoot);
        theFader.AddComponent<OpeningFader>();
        Make<Image>("FaderImage", theFader).color = new Color(0f, 0f, 0f);

        // The ball, the base terminal and the base cell are passed as GameObjects, not as
        // components.
        Set(theFieldController, "itsGameBall", theBall);
        Set(theFieldController, "itsBaseTerminal", theTerminal);
        Set(theFieldController, "itsBaseCell", theCell);
        Set(theFieldController, "itsScoreManager", theScore);
        Set(theTitleAction, "itsVersionDisplay", itsVersion);
        // The first seven record displays go to itsRecordDisplay and the eighth to
        // itsRecordDisplayC.
        Set(theScore, "itsRecordDisplay", itsRecords.Take(7).ToArray());
        Set(theScore, "itsScoreLabel", itsLabels);
        Set(theScore, "itsStepDisplay", itsNumbers[0]);
        Set(theScore, "itsDistanceDisplay", itsNumbers[1]);
        Set(theScore, "itsScoreDisplay", itsNumbers[2]);
        Set(theScore, "itsRecordDisplayC", itsRecords[7]);
        Set(theScore, "itsUserData", theUserData);
        Set(theHelpManager, "itsPageButton", thePageButtons);
        Set(theHelpManager, "itsHelpDisplay", itsHelpDisplay);
        Set(thePrefsDialog, "itsMask", theMask);
        Set(theHelpDialog, "itsMask", theMask);
        // GameMasterController's fields are set by name; each name must exist on that type, or Set
        // throws.
        foreach ((string theName, object theValue) in new (string, object)[] { ("itsGameField", theFieldController), ("itsStartButton", theStart),
            ("itsPrefsButton", thePrefsButton), ("itsHelpButton", theHelpButton), ("itsQuitButton", theQuit), ("itsScoreManager", theScore),
            ("itsGameTitle", theTitleAction), ("itsPrefsDialog", thePrefsDialog), ("itsHelpDialog", theHelpDialog),
            ("itsOpeningFader", theFader.GetComponent<OpeningFader>()), ("itsMarginFader", theMarginFader) })
        {
            Set(theMaster, theName, theValue);
        }
        // Activation comes last, after every field and listener is in place.
        theRoot.SetActive(true);
    }

    // Runs frames until no coroutine is pending and the ball is at rest (at most five minutes of game time)
    public void RunUntilQuiet()
    {
        // The loop always runs at least one frame. It stops on quit, after 18000 frames, or when
        // no coroutine is pending and the ball's local x and y are both exactly 0.
        int theFrames = 0;
        do
        {
            EngineHost.RunFrame();
            theFrames++;
        }
        while (!isQuit && theFrames < 60 * 300 && (EngineHost.HasPendingCoroutines || itsBall.localPosition.x != 0f || itsBall.localPosition.y != 0f));
    }

    // One typed command; the reply is empty when there is nothing to say
    public string Command(string theLine, bool isWaiting = true)
    {
        // Empty entries are dropped, so extra spaces are ignored and a blank line gives no words.
        string[] theWords = theLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (theWords.Length == 0)
        {
            return "";
        }
        // -1 is the number for commands that take none.
        int theNumber = -1;
        // These commands need a second word that parses as an int; otherwise the usage reply
        // returns before any frame runs. Words after the second are ignored.
        if (new[] { "click", "page", "speed", "volume", "size" }.Contains(theWords[0]) && (theWords.Length < 2 || !int.TryParse(theWords[1], out theNumber)))
        {
            return "usage: " + theWords[0] + " N";
        }
        // The reply is made when the action is taken, before the frames below advance the game.
        string theReply = Do(theWords[0], theNumber, theLine);
        if (isWaiting)
        {
            RunUntilQuiet();
        }
        return theReply;
    }

    /// <summary>
    /// Turns a command word into a control key for Press, a terminal click, or 60 plain frames.
    /// </summary>
    private string Do(string theCommand, int theNumber, string theLine)
    {
        switch (theCommand)
        {
            case "start":
            case "prefs":
            case "help":
            case "quit":
            case "fit":
                return Press(theCommand, 0);
            case "speed":
            case "volume":
                return Press(theCommand, theNumber);
            case "page":
            case "size":
                // The number is joined to the key, so "page 2" becomes "page2"; a number with no
                // such key gives "no such control".
                return Press(theCommand + theNumber, 0);
            case "close":
                // Prefs is checked before Help. The keys "prefs close" and "help close" contain a
                // space, so only this command reaches them.
                return itsPrefsCanvas.activeSelf ? Press("prefs close", 0) : itsHelpCanvas.activeSelf ? Press("help close", 0) : "no dialog is open";
            case "click":
                return Click(theNumber);
            case "wait":
                // Exactly 60 frames run here; Command then also runs frames until the scene is
                // quiet when isWaiting is set.
                for (int i = 0; i < 60; i++)
                {
                    EngineHost.RunFrame();
                }
                return "";
        }
        // The reply echoes the whole trimmed line, number included.
        return "unknown command: " + theLine.Trim();
    }

    // The pointer: a control reacts only while it is interactable and on screen
    private string Press(string theName, int theValue)
    {
        if (!itsControls.TryGetValue(theName, out Selectable theControl))
        {
            return "no such control: " + theName;
        }
        // activeInHierarchy is false when any ancestor is inactive, such as the canvas of a closed
        // dialog.
        if (!theControl.gameObject.activeInHierarchy)
        {
            return theName + " is not on screen";
        }
        if (!theControl.interactable)
        {
            return theName + " is disabled";
        }
        if (theControl is Button theButton)
        {
            // Invoke runs the button's listeners directly, as a pointer click would.
            theButton.onClick.Invoke();
        }
        else if (theControl is Slider theSlider)
        {
            // Setting value runs onValueChanged; with wholeNumbers and its limits, Unity rounds
            // and clamps, so "speed 9" gives 7.
            theSlider.value = theValue;
        }
        else
        {
            ((Toggle)theControl).isOn = !((Toggle)theControl).isOn;
        }
        return "";
    }

    // A mouse click over terminal N: pressed in one frame, released in the next
    private string Click(int theTerminal)
    {
        // Valid terminal numbers run from 0 to childCount - 1, counted when the click is made.
        if (theTerminal < 0 || itsTerminals.childCount <= theTerminal)
        {
            return "no such terminal: " + theTerminal;
        }
        // The terminal's world position goes to screen coordinates, and MouseClickDispatcher maps
        // it back through ScreenToWorldPoint onto that terminal's collider.
        Input.mousePosition = itsCamera.WorldToScreenPoint(itsTerminals.GetChild(theTerminal).position);
        Input.SetMouseButton(0, true);
        // The button goes down in one frame and up in the next, so the dispatcher sees
        // GetMouseButtonDown and then GetMouseButtonUp over the same receiver and sends a click.
        EngineHost.RunFrame();
        Input.SetMouseButton(0, false);
        EngineHost.RunFrame();
        return "";
    }

    // What the scene shows, as text
    public string Screen()
    {
        StringBuilder theText = new StringBuilder();
        foreach (string theName in new[] { "start", "prefs", "help", "quit" })
        {
            // For example, "Start:off  " for a non-interactable Start button.
            theText.Append(char.ToUpper(theName[0]) + theName.Substring(1) + ":" + OnOff(itsControls[theName]) + "  ");
        }
        theText.AppendLine(itsTitle.enabled ? "SOLROTRO " + (itsVersion.activeSelf ? itsVersion.GetComponent<Text>().text : "") : "");

        // Indexed [row, column] with row 0 at the top; cells left null print as three spaces.
        string[,] theGrid = new string[10, 10];
        for (int i = 0; i < itsTerminals.childCount; i++)
        {
            Transform theTerminal = itsTerminals.GetChild(i);
            SpriteRenderer theNumber = theTerminal.Find("TerminalNumber").GetComponent<SpriteRenderer>();
            // A sprite whose blue channel is exactly 1 is marked "o"; any other colour gives "-".
            string theMark = (theTerminal.GetComponent<SpriteRenderer>().color.b == 1f) ? "o" : "-";
            // With its number shown, sprite index 4 in GetTerminalNumber gives "o 5"; a sprite not
            // in that array gives index -1, printed as "o 0". Without a number the text is " o ".
            Put(theGrid, theTerminal.position, theNumber.enabled ? theMark + (Array.IndexOf(GameSpriteProvider.GetTerminalNumber(), theNumber.sprite) + 1).ToString().PadLeft(2) : " " + theMark + " ");
        }
        for (int i = 0; i < itsCells.childCount; i++)
        {
            Transform theCell = itsCells.GetChild(i);
            // The z rotation gives the arrow: 0° gives 0 ("^"), 270° gives (360-270)%360/90 = 1
            // (">"), 180° gives "v", and 90° gives "<".
            int theDirection = (360 - Mathf.RoundToInt(theCell.localEulerAngles.z)) % 360 / 90;
            Put(theGrid, theCell.position, theCell.GetComponent<SpriteRenderer>().enabled ? " " + "^>v<"[theDirection] + " " : "   ");
        }
        // The ball is put last, so it overwrites any terminal or cell at the same grid spot.
        Put(theGrid, itsBall.position, " @ ");
        for (int theRow = 0; theRow < 10; theRow++)
        {
            for (int theColumn = 0; theColumn < 10; theColumn++)
            {
                theText.Append(theGrid[theRow, theColumn] ?? "   ");
            }
            theText.AppendLine();
        }

        theText.Append("Step [" + Digits(itsNumbers[0]) + "]  Distance [" + Digits(itsNumbers[1]) + "]  Score [" + Digits(itsNumbers[2]) + "]");
        theText.AppendLine((itsLabels[0].enabled ? "  ScoreLabel1" : "") + (itsLabels[1].enabled ? "  ScoreLabel2" : ""));
        if (itsLabels[3].enabled)
        {
            float theMarker = itsLabels[2].transform.localPosition.y;
            // A y of -130 marks row 7 (C); otherwise y = 50 gives row 0 and y = -100 gives
            // (50+100)/25 = 6.
            int theMarkedRow = (theMarker == -130f) ? 7 : Mathf.RoundToInt((50f - theMarker) / 25f);
            theText.AppendLine("Records:");
            for (int i = 0; i < itsRecords.Length; i++)
            {
                // Ranks 1–7 are always listed; C appears only when at least one of its places is
                // showing.
                if (i < 7 || Digits(itsRecords[i]).Trim() != "")
                {
                    // " <" appears only when the third label is enabled and this row is the marked
                    // one.
                    theText.AppendLine("  " + (i < 7 ? (i + 1).ToString() : "C") + " [" + Digits(itsRecords[i]) + "]" + (itsLabels[2].enabled && i == theMarkedRow ? " <" : ""));
                }
            }
        }
        if (itsPrefsCanvas.activeSelf)
        {
            theText.Append("Prefs: speed " + itsSpeedText.text + " (" + OnOff(itsControls["speed"]) + ")  volume " + itsVolumeText.text + " (" + OnOff(itsControls["volume"]) + ")  size");
            for (int i = 0; i < itsSizeToggles.Length; i++)
            {
                theText.Append(" " + (i + 1) + (itsSizeToggles[i].isOn ? "*" : "") + ":" + itsScreenSizes[i].x + "x" + itsScreenSizes[i].y);
            }
            // A single on/off, read from size1, is printed for all three toggles.
            theText.AppendLine(" (" + OnOff(itsControls["size1"]) + ")  Fit:" + OnOff(itsControls["fit"]) + "  Close:" + OnOff(itsControls["prefs close"]));
        }
        if (itsHelpCanvas.activeSelf)
        {
            // The page is the help sprite's index in GetHelpContents plus one, so an unmatched
            // sprite prints page 0.
            theText.Append("Help: page " + (Array.IndexOf(HelpSpriteProvider.GetHelpContents(), itsHelpDisplay.sprite) + 1) + "  buttons");
            for (int i = 1; i <= 4; i++)
            {
                theText.Append(" " + i + ":" + OnOff(itsControls["page" + i]));
            }
            theText.AppendLine("  Close:" + OnOff(itsControls["help close"]));
        }
        // Sounds played since the last Screen call are listed once and then cleared.
        if (0 < itsAudio.playedShots.Count)
        {
            theText.AppendLine("Sounds: " + string.Join(", ", itsAudio.playedShots.Select(s => s.theClip.name + " " + s.theVolume.ToString("0.00"))));
            itsAudio.playedShots.Clear();
        }
        Color theBackground = itsCamera.backgroundColor;
        // Each channel is scaled by 255 and rounded; for example, 0.5 gives 128, printed as "80".
        theText.AppendLine("Window " + UnityEngine.Screen.width + "x" + UnityEngine.Screen.height + "  Background #" + Hex(theBackground.r) + Hex(theBackground.g) + Hex(theBackground.b));
        return theText.ToString();
    }

    private static void Put(string[,] theGrid, Vector3 thePosition, string theText)
    {
        // Row = round(4.5 - y) and column = round(x + 4.5); (-4.5, 4.5) maps to [0, 0] and (-3.5,
        // 3.5) to [1, 1].
        theGrid[Mathf.RoundToInt(4.5f - thePosition.y), Mathf.RoundToInt(thePosition.x + 4.5f)] = theText;
    }

    // The digits that a NumberDisplay's Images show, a blank for each hidden place
    private static string Digits(NumberDisplay theDisplay)
    {
        // Places are read in child order, so the leftmost place comes first.
        string theDigits = "";
        for (int i = 0; i < theDisplay.transform.childCount; i++)
        {
            Image theImage = theDisplay.transform.GetChild(i).GetComponent<Image>();
            // The sprite's index in GetDigits selects the character, so index 10 prints "-" and 11
            // prints "?".
            theDigits += theImage.enabled ? "0123456789-?"[Array.IndexOf(GameSpriteProvider.GetDigits(), theImage.sprite)] : ' ';
        }
        return theDigits;
    }

    private static string OnOff(Selectable theControl) => theControl.interactable ? "on" : "off";

    /// <summary>
    /// For example, 1.0 gives 255, printed as "FF", and 0 gives "00".
    /// </summary>
    private static string Hex(float theValue) => Mathf.RoundToInt(theValue * 255f).ToString("X2");

    private static GameObject Make(string theName, GameObject theParent, float theX = 0f, float theY = 0f)
    {
        GameObject theObject = new GameObject(theName);
        // The parent is set without keeping world position, so the x and y given are local to the
        // parent.
        theObject.transform.SetParent(theParent.transform, false);
        theObject.transform.localPosition = new Vector3(theX, theY, 0f);
        return theObject;
    }

    private static T Make<T>(string theName, GameObject theParent) where T : Component, new()
    {
        return Make(theName, theParent).AddComponent<T>();
    }

    // A serialized field, as the scene file would set it
    private static void Set(object theTarget, string theField, object theValue)
    {
        // Finds an instance field of this exact name, public or private, on the target's own type;
        // a wrong name makes GetField return null, and SetValue then throws.
        theTarget.GetType().GetField(theField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(theTarget, theValue);
    }

    private UiButtonSwitcher MakeButton(string theCommand, string theName, GameObject theParent, bool isInteractable, UnityAction theAction)
    {
        Button theButton = Make<Button>(theName, theParent);
        theButton.gameObject.AddComponent<Image>();
        theButton.interactable = isInteractable;
        theButton.onClick.AddListener(theAction);
        // The key is the command word, not the object name, so Press finds the button by what the
        // user types.
        itsControls[theCommand] = theButton;
        return theButton.gameObject.AddComponent<UiButtonSwitcher>();
    }

    private Slider MakeSlider(string theCommand, string theName, GameObject theGroup, float theMin, float theMax, UnityAction<float> theAction)
    {
        Slider theSlider = Make<Slider>(theName, theGroup);
        Make<Image>("Background", theSlider.gameObject);
        Make<Image>("Fill", Make("Fill Area", theSlider.gameObject));
        Make<Image>("Handle", Make("Handle Slide Area", theSlider.gameObject));
        theSlider.minValue = theMin;
        theSlider.maxValue = theMax;
        theSlider.wholeNumbers = true;
        theSlider.interactable = false;
        theSlider.onValueChanged.AddListener(theAction);
        // The slider starts non-interactable, and its listener is already attached, so any later
        // value set by Press reaches the component.
        itsControls[theCommand] = theSlider;
        return theSlider;
    }

    // A dialog's canvas (inactive until it opens), its panel and its Close button
    private GameObject MakeDialog(string thePrefix, GameObject theDialog, DialogManager theManager)
    {
        // The canvas is named prefix + "Canvas", and the panel is its only child made here;
        // callers reach the canvas through the panel's parent.
        GameObject thePanel = Make(thePrefix + "Panel", Make(thePrefix + "Canvas", theDialog));
        thePanel.AddComponent<Image>();
        // The Close key is the lowercased prefix plus " close", so "Prefs" gives "prefs close".
        MakeButton(thePrefix.ToLower() + " close", "CloseButton", thePanel, false, theManager.CloseDialog);
        // The canvas is deactivated only after its button exists, and Press reports "not on
        // screen" until the dialog opens it.
        thePanel.transform.parent.gameObject.SetActive(false);
        return thePanel;
    }

    private static GameObject MakeGroup(string theName, GameObject thePanel)
    {
        GameObject theGroup = Make(theName, thePanel);
        theGroup.AddComponent<Image>();
        Make<Image>(theName + "Label", theGroup);
        return theGroup;
    }

    private static NumberDisplay MakeNumber(string theName, GameObject theGroup, int theDigits)
    {
        GameObject theDisplay = Make(theName, theGroup);
        for (int i = 0; i < theDigits; i++)
        {
            // Digit0 is the first child and so the leftmost, highest place for NumberDisplay;
            // every place starts hidden.
            Make<Image>("Digit" + i, theDisplay).enabled = false;
        }
        // NumberDisplay is added only after its digit children exist.
        return theDisplay.AddComponent<NumberDisplay>();
    }
}
