/*
 * xUnit tests that launch the game scene with UnityEngine.Random seeded to 7 and play it through
 * the same text commands the console player uses. They check what the screen text shows: buttons,
 * the 10x10 field, score lines, the records table and the dialogs. A few tests call the score
 * manager, the bit packing helper or the number display directly. Parallel runs are turned off
 * because every test sets the static Application.persistentDataPath and reseeds the static random
 * generator.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the player's scene on a fresh data folder and drives it through the player's commands
public class GameTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own empty temp folder, and
    /// Dispose deletes it with its contents.
    /// </summary>
    private readonly string itsFolder = Directory.CreateTempSubdirectory("solrotro").FullName;

    public GameTests()
    {
        Application.persistentDataPath = itsFolder;
    }

    public void Dispose()
    {
        Directory.Delete(itsFolder, true);
    }

    private static GameScene Launch()
    {
        // Seeding before the scene is built makes whatever the scene draws from UnityEngine.Random
        // come out the same at every launch.
        UnityEngine.Random.InitState(7);
        GameScene theScene = new GameScene();
        theScene.RunUntilQuiet();
        return theScene;
    }

    // The glyph at a spot of the 10x10 field (row 0 is the top row of terminals)
    private static char Spot(string theScreen, int theRow, int theColumn)
    {
        return theScreen.Split('\n')[theRow + 1][theColumn * 3 + 1];
    }

    private static int OpenTerminals(GameScene theScene)
    {
        // The 32 terminals are children 0 to 31 of itsTerminals.
        return Enumerable.Range(0, 32).Count(i => theScene.itsTerminals.GetChild(i).GetComponent<GameTerminalController>().RefOpen());
    }

    // Clicks the first open terminal until none is open; the score as shown when the last move ends
    private static string PlayToEnd(GameScene theScene)
    {
        theScene.Command("start");
        string theScreen = theScene.Screen();
        // One move closes two terminals, so 16 moves end a game; the cap of 32 stops the loop if a
        // click closes nothing.
        for (int theMove = 0; theMove < 32 && 0 < OpenTerminals(theScene); theMove++)
        {
            int theTerminal = Enumerable.Range(0, 32).First(i => theScene.itsTerminals.GetChild(i).GetComponent<GameTerminalController>().RefOpen());
            // With false, the command returns while the move is still running, and frames are then
            // stepped one at a time.
            theScene.Command("click " + theTerminal, false);
            // Steps at most 60 * 300 frames, 300 seconds of game time, until the top-left spot
            // shows '@'. theScreen is refreshed on every check, so after the last move it holds
            // the screen as that move ended.
            for (int theFrame = 0; theFrame < 60 * 300 && Spot(theScreen = theScene.Screen(), 0, 0) != '@'; theFrame++)
            {
                EngineHost.RunFrame();
            }
        }
        theScene.RunUntilQuiet();
        // The score field is five characters wide, so this yields text such as "  120".
        return theScreen.Split("Score [")[1].Substring(0, 5);
    }

    // Eight 17-bit values written over 17 bytes that start as theFill
    private static byte[] Pack(byte theFill, params int[] theValues)
    {
        // 8 values of 17 bits fill 136 bits, exactly 17 bytes, so every fill bit is overwritten; a
        // fill of 0xFF checks that SetInt clears bits as well as sets them.
        byte[] theBytes = Enumerable.Repeat(theFill, 17).ToArray();
        for (int i = 0; i < 8; i++)
        {
            BitArrayUtil.SetInt(theBytes, i * 17, 17, theValues[i]);
        }
        return theBytes;
    }

    [Fact]
    public void OpeningShowsTitleRecordsAndEnabledButtons()
    {
        string theScreen = Launch().Screen();
        Assert.StartsWith("Start:on  Prefs:on  Help:on  Quit:on  SOLROTRO v1.0.0", theScreen);
        Assert.Equal(7, theScreen.Split("[-----]\n").Length - 1);
        Assert.Contains("Background #BBCCBB", theScreen);
    }

    [Fact]
    public void StartOpensTerminalsAndSetsArrowsPointingIn()
    {
        GameScene theScene = Launch();
        theScene.Command("start");
        string theScreen = theScene.Screen();
        Assert.Equal(32, OpenTerminals(theScene));
        // The inner 8x8 spots (rows and columns 1 to 8) must all hold arrows; rows 0 and 9 hold
        // terminals.
        Assert.Equal(64, Enumerable.Range(1, 8).Sum(r => Enumerable.Range(1, 8).Count(c => "^>v<".Contains(Spot(theScreen, r, c)))));
        // For each i this takes the top, bottom, left and right edge glyphs. At i = 1 these are
        // spots (1,1), (8,1), (1,1), (1,8), giving "v>v<". The middle entries are "v^><", all
        // pointing inward.
        string theEdges = string.Concat(Enumerable.Range(1, 8).Select(i => "" + Spot(theScreen, 1, i) + Spot(theScreen, 8, i) + Spot(theScreen, i, 1) + Spot(theScreen, i, 8)));
        Assert.Equal("v>v<" + string.Concat(Enumerable.Repeat("v^><", 6)) + "<^>^", theEdges);
        Assert.Contains("Score [    0]", theScreen);
        Assert.StartsWith("Start:off", theScreen);
    }

    [Fact]
    public void MoveScoresStepsTimesDistanceAndClosesBothTerminals()
    {
        GameScene theScene = Launch();
        theScene.Command("start");
        theScene.Command("click 3", false);
        string theMoving = theScene.Screen();
        Assert.Equal("o 1", theMoving.Split('\n')[1].Substring(15, 3));
        Assert.Equal("o16", theMoving.Split('\n')[10].Substring(15, 3));
        theScene.RunUntilQuiet();
        string theScreen = theScene.Screen();
        // Splitting on brackets puts the three bracketed numbers at indexes 1, 3 and 5, as in "[a]
        // [b] [c]", and the third must be the product of the first two.
        string[] theNumbers = theScreen.Split('\n')[11].Split('[', ']');
        Assert.Equal(int.Parse(theNumbers[1]) * int.Parse(theNumbers[3]), int.Parse(theNumbers[5]));
        Assert.Equal(30, OpenTerminals(theScene));
        Assert.Equal('-', Spot(theScreen, 0, 4));
        theScene.Command("click 3");
        // Clicking the terminal that was just used again changes nothing on screen above the
        // Sounds line.
        Assert.StartsWith(theScreen.Split("Sounds")[0], theScene.Screen());
    }

    [Fact]
    public void WholeGameEndsWithScoreInRecordsAndAnotherGameStarts()
    {
        GameScene theScene = Launch();
        string theScore = PlayToEnd(theScene);
        string theScreen = theScene.Screen();
        // The " <" marks the row of the score just made.
        Assert.Contains("  1 [" + theScore + "] <\n  2 [-----]", theScreen);
        Assert.StartsWith("Start:on", theScreen);
        theScene.Command("start");
        Assert.Equal(32, OpenTerminals(theScene));
    }

    [Fact]
    public void RecordsAreKeptBetweenLaunchesAndADamagedFileGivesAnEmptyTable()
    {
        string theScore = PlayToEnd(Launch());
        Assert.Contains("  1 [" + theScore + "]\n", Launch().Screen());
        // Five zero bytes are shorter than the 17 bytes Pack writes, and the table then loads as
        // all empty.
        File.WriteAllBytes(Path.Combine(itsFolder, "UserData.bin"), new byte[5]);
        Assert.Equal(7, Launch().Screen().Split("[-----]\n").Length - 1);
    }

    [Fact]
    public void PrefsChangeSaveAndRestoreOnlyWhileOpen()
    {
        GameScene theScene = Launch();
        // A command for a control that is not shown is refused with "<name> is not on screen".
        Assert.Equal("volume is not on screen", theScene.Command("volume 2"));
        theScene.Command("prefs");
        theScene.Command("speed 7");
        theScene.Command("volume 3");
        theScene.Command("size 1");
        Assert.Contains("speed 7 (on)  volume 3 (on)  size 1*:640x480 2:960x720 3:1280x960", theScene.Screen());
        Assert.Contains("Window 640x480", theScene.Screen());
        theScene.Command("fit");
        theScene.Command("close");
        Assert.Equal("fit is not on screen", theScene.Command("fit"));
        theScene.Command("start");
        theScene.Command("click 0");
        // Volume 3 shows as 0.15 for both move sounds.
        Assert.Contains("Sounds: MoveStart 0.15, MoveEnd 0.15", theScene.Screen());
        GameScene theNext = Launch();
        theNext.Command("prefs");
        // After a relaunch, speed and volume keep the values set, while size reads 3 with a
        // 1280x960 window.
        Assert.Contains("speed 7 (on)  volume 3 (on)  size 1:640x480 2:960x720 3*:1280x960", theNext.Screen());
        Assert.Contains("Window 1280x960", theNext.Screen());
    }

    [Fact]
    public void HelpTurnsPagesAndClosingEnablesTheButtons()
    {
        GameScene theScene = Launch();
        theScene.Command("help");
        Assert.Contains("Help: page 1  buttons 1:off 2:on 3:on 4:on  Close:on", theScene.Screen());
        Assert.StartsWith("Start:off  Prefs:off  Help:off  Quit:off", theScene.Screen());
        theScene.Command("page 3");
        Assert.Contains("Help: page 3  buttons 1:on 2:on 3:off 4:on", theScene.Screen());
        // The button of the current page is off, so pressing it again only gives this reply.
        Assert.Equal("page3 is disabled", theScene.Command("page 3"));
        theScene.Command("close");
        Assert.DoesNotContain("Help: page", theScene.Screen());
        Assert.StartsWith("Start:on  Prefs:on  Help:on  Quit:on", theScene.Screen());
    }

    [Fact]
    public void QuitFromTitleAndDuringAGameClearingTheField()
    {
        GameScene theScene = Launch();
        theScene.Command("quit");
        Assert.True(theScene.isQuit);
        theScene = Launch();
        theScene.Command("start");
        theScene.Command("click 0");
        theScene.Command("quit");
        Assert.True(theScene.isQuit);
        Assert.Equal(0, OpenTerminals(theScene));
        // After quitting, none of the ten field lines holds an arrow.
        Assert.DoesNotContain(theScene.Screen().Split('\n').Skip(1).Take(10), l => l.IndexOfAny("^>v<".ToCharArray()) >= 0);
    }

    [Theory]
    [InlineData(500, "  1 [  500] <\n  2 [  300]\n  3 [  200]")]
    [InlineData(200, "  1 [  300]\n  2 [  200] <\n  3 [  150]")]
    [InlineData(50, "  7 [   80]\n  C [   50] <")]
    public void ScoreRanksAgainstTheRecords(int theScore, string theTable)
    {
        // Stores eight records, 300 down to 70. Per the expected tables, 500 takes rank 1, and 50,
        // below every record, shows on a row labelled C under rank 7.
        File.WriteAllBytes(Path.Combine(itsFolder, "UserData.bin"), Pack(0, 300, 200, 150, 120, 100, 90, 80, 70));
        GameScene theScene = Launch();
        // These calls replay one game by hand: a start, one move of two steps ending with
        // theScore, then the game end and the table display.
        theScene.itsScoreManager.GameStart();
        theScene.itsScoreManager.MoveStart();
        theScene.itsScoreManager.MoveStep();
        theScene.itsScoreManager.MoveStep();
        theScene.itsScoreManager.MoveEnd(theScore);
        theScene.itsScoreManager.GameEnd();
        theScene.itsScoreManager.ShowRecord();
        Assert.Contains(theTable, theScene.Screen());
    }

    [Fact]
    public void BitArrayPacksEightValuesIn17Bytes()
    {
        // 131071 is 2^17 - 1, the largest 17-bit value, and 0 is the smallest.
        int[] theValues = { 99999, 0, 1, 65536, 12345, 99998, 131071, 77 };
        byte[] theBytes = Pack(0xFF, theValues);
        Assert.Equal(theValues, Enumerable.Range(0, 8).Select(i => BitArrayUtil.GetInt(theBytes, i * 17, 17)));
    }

    [Fact]
    public void NumberDisplayShowsValueZeroResetAndNoValueMark()
    {
        GameObject theObject = new GameObject("Display");
        Image[] theDigits = Enumerable.Range(0, 5).Select(i => { GameObject d = new GameObject("Digit" + i); d.transform.SetParent(theObject.transform, false); return d.AddComponent<Image>(); }).ToArray();
        Sprite[] theSprites = Enumerable.Range(0, 12).Select(i => new Sprite()).ToArray();
        NumberDisplay theDisplay = theObject.AddComponent<NumberDisplay>();
        theDisplay.SetDigitSprites(theSprites);
        // Sprite index 0 to 9 reads as that digit, 10 as '-', 11 as '?'; a disabled image reads as
        // a space.
        Func<string> theShown = () => string.Concat(theDigits.Select(d => d.enabled ? "0123456789-?"[Array.IndexOf(theSprites, d.sprite)] : ' '));
        theDisplay.SetValue(1203);
        // Leading zeros stay blank, so 1203 fills the right four of five places, and 0 still shows
        // one digit.
        Assert.Equal(" 1203", theShown());
        theDisplay.SetValue(0);
        Assert.Equal("    0", theShown());
        theDisplay.ResetValue();
        Assert.Equal("     ", theShown());
        // 99 dashes are more than five places and show as five; 2 fills only the rightmost two.
        theDisplay.CancelValue(99);
        Assert.Equal("-----", theShown());
        theDisplay.CancelValue(2);
        Assert.Equal("   --", theShown());
    }
}
