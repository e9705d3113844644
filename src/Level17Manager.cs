/*
 * Builds a three-digit number from three moving sliders. Each click stops the next LineManager in
 * myCuteLineList and adds its digit as the hundreds, tens or units place, updating the matching
 * text. When the sum equals targetNum, the level reports completion and closes. clickNum is the
 * shared state that picks which slider and digit a click affects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Level17Manager : BaseUIGameController
{
    [Header("UI")]
    public Button clickButton;
    public Button resetButton;
    public Text targetText;
    public Text geText;
    public Text shiText;
    public Text baiText;
    /// <summary>
    /// Counts clicks since the last clear: 0, 1 and 2 pick the hundreds, tens and units slider, and
    /// any higher value clears the digits instead.
    /// </summary>
    int clickNum;

    int showNum;
    int ShowNum
    {
        get
        {
            return showNum;
        }
        set
        {
            showNum = value;
        }
    }

    int targetNum;

    public bool isHit;
    public List<LineManager> myCuteLineList = new List<LineManager>();

    private void OnEnable()
    {
        base.OnEnable();
    }

    private void OnDisable()
    {
        base.OnDisable();
    }

    // Use this for initialization
    new void Start()
    {
        base.Start();

        // A match needs all three sliders stopped on 6: 6*100 + 6*10 + 6 = 666.
        targetNum = 666;

        clickButton.onClick.AddListener(buttonClicked);

        resetButton.onClick.AddListener(reset);
    }

    public void buttonClicked()
    {
        // Read the value before stopping so the recorded digit matches the value the player
        // stopped it at. A click after the third has no slider and clears the digits below.
        int mySliderInt = 0;
        if (clickNum < myCuteLineList.Count)
        {
            mySliderInt = myCuteLineList[clickNum].mySliderValue;
            myCuteLineList[clickNum].stop();
        }

        if (clickNum == 0)
        {
            ShowNum += mySliderInt * 100;
            baiText.text = mySliderInt.ToString();
        }
        else if (clickNum == 1)
        {
            ShowNum += mySliderInt * 10;
            shiText.text = mySliderInt.ToString();
        }
        else if (clickNum == 2)
        {
            ShowNum += mySliderInt;
            geText.text = mySliderInt.ToString();
        }
        else
        {
            clickNum = 0;
            ShowNum = 0;
            geText.text = "0";
            shiText.text = "0";
            baiText.text = "0";
            // The next click sets the hundreds digit again.
            return;
        }

        if (ShowNum == targetNum)
        {
            tellDadIsFinish();
            Close(true, true, 1.0f, false, isHit, null, true);
        }

        // This also runs after a match, so a later click moves on to the next digit or to the
        // clearing branch.
        clickNum += 1;
    }

    public void reset()
    {
        // Unlike the clearing branch in buttonClicked, this restarts every slider so all of them
        // move again.
        foreach (LineManager item in myCuteLineList)
        {
            item.restart();
        }
        showNum = 0;
        baiText.text = "0";
        shiText.text = "0";
        geText.text = "0";
        clickNum = 0;
    }
}
