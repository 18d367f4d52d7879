/*
 * Wires the main screen's sprites from GameSpriteProvider into its buttons, numeric displays and
 * score labels during Awake, then removes the component.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiSpriteSetup : MonoBehaviour
{
    void Awake()
    {
        Sprite[] theSrButton = GameSpriteProvider.GetButtons();
        Sprite[] theSrDigit = GameSpriteProvider.GetDigits();
        Sprite[] theSrScoreLabel = GameSpriteProvider.GetScoreLabel();
        Transform theTransform = transform;
        Transform theScoreGroup = theTransform.Find("ScoreGroup");
        Transform theRecordGroup = theTransform.Find("RecordGroup");

        // Each call passes a base index into the shared button array. The four buttons use
        // distinct bases four apart, so swapping these numbers changes which sprites each button
        // shows.
        UiSpriteUtil.SetupButtonS(theTransform.Find("StartButton"), theSrButton, 12);
        UiSpriteUtil.SetupButtonS(theTransform.Find("PrefsButton"), theSrButton, 4);
        UiSpriteUtil.SetupButtonS(theTransform.Find("HelpButton"), theSrButton, 8);
        UiSpriteUtil.SetupButtonS(theTransform.Find("QuitButton"), theSrButton, 0);

        // Every number display gets the same digit array: three under ScoreGroup and eight under
        // RecordGroup.
        theScoreGroup.Find("StepDisplay").GetComponent<NumberDisplay>().SetDigitSprites(theSrDigit);
        theScoreGroup.Find("DistanceDisplay").GetComponent<NumberDisplay>().SetDigitSprites(theSrDigit);
        theScoreGroup.Find("ScoreDisplay").GetComponent<NumberDisplay>().SetDigitSprites(theSrDigit);

        theRecordGroup.Find("RecordDisplay1").GetComponent<NumberDisplay>().SetDigitSprites(theSrDigit);
        theRecordGroup.Find("RecordDisplay2").GetComponent<NumberDisplay>().SetDigitSprites(theSrDigit);
        theRecordGroup.Find("RecordDisplay3").GetComponent<NumberDisplay>().SetDigitSprites(theSrDigit);
        theRecordGroup.Find("RecordDisplay4").GetComponent<NumberDisplay>().SetDigitSprites(theSrDigit);
        theRecordGroup.Find("RecordDisplay5").GetComponent<NumberDisplay>().SetDigitSprites(theSrDigit);
        theRecordGroup.Find("RecordDisplay6").GetComponent<NumberDisplay>().SetDigitSprites(theSrDigit);
        theRecordGroup.Find("RecordDisplay7").GetComponent<NumberDisplay>().SetDigitSprites(theSrDigit);
        theRecordGroup.Find("RecordDisplayC").GetComponent<NumberDisplay>().SetDigitSprites(theSrDigit);

        // Score labels 0–1 go to the score group and 2–3 to the record group.
        theScoreGroup.Find("ScoreLabel1").GetComponent<Image>().sprite = theSrScoreLabel[0];
        theScoreGroup.Find("ScoreLabel2").GetComponent<Image>().sprite = theSrScoreLabel[1];
        theRecordGroup.Find("ScoreLabel3").GetComponent<Image>().sprite = theSrScoreLabel[2];
        theRecordGroup.Find("ScoreLabel4").GetComponent<Image>().sprite = theSrScoreLabel[3];

        // Only this component is destroyed, so the sprites assigned above stay on their objects.
        Destroy(this);
    }
}
