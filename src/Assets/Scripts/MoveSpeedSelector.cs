/*
 * Keeps the ball's move speed in step with a slider and a text readout, and saves the chosen step
 * in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveSpeedSelector : MonoBehaviour
{
    public GameBallMotor itsGameBall;
    public Slider itsMoveSpeedSlider;
    public Text itsMoveSpeedDisplay;
    private readonly string itsPrefsKey = "UserPrefs_MoveSpeed";
    private int itsCurrentPosition;
    private bool isOperationAvail;

    void Start()
    {
        // A missing pref falls back to 4 and any stored value is clamped to 1–7, so a stored 9
        // starts at 7. The slider is set without notify so that ChangeMoveSpeed does not fire
        // here.
        itsCurrentPosition = Mathf.Clamp(PlayerPrefs.GetInt(itsPrefsKey, 4), 1, 7);
        itsMoveSpeedSlider.SetValueWithoutNotify(itsCurrentPosition);
        itsMoveSpeedDisplay.text = itsCurrentPosition.ToString();
        itsGameBall.SetMoveSpeed(itsCurrentPosition);
    }
    // 操作の可否
    public void SetOperationAvail(bool theValue)
    {
        isOperationAvail = theValue;
        itsMoveSpeedSlider.interactable = theValue;
    }

    public void ChangeMoveSpeed(float theValue)
    {
        // isOperationAvail starts false, so slider changes are ignored until
        // SetOperationAvail(true); a value of 3.6 rounds to step 4.
        if (isOperationAvail)
        {
            itsCurrentPosition = Mathf.RoundToInt(theValue);
            itsMoveSpeedDisplay.text = itsCurrentPosition.ToString();
            itsGameBall.SetMoveSpeed(itsCurrentPosition);
            PlayerPrefs.SetInt(itsPrefsKey, itsCurrentPosition);
        }
    }
}
