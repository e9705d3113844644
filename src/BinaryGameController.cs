/*
 * Sums a row of switches as a binary number and shows the total. When the total equals the target,
 * it closes the panel as won. Each recomputation also plays a machine sound if an audio manager
 * exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class BinaryGameController : BaseUIGameController
{
    public List<UIBinarySwitcher> switcherArray;
    public GameObject winDialog;
    public Text ScoreText;
    public Text TargetScoreText;
    int targetScore;
    int score;
 

    /// <summary>
    /// Static, so every instance shares this win flag and each Start clears it; myClose reads it to
    /// block a plain close after a win.
    /// </summary>
    public static bool isWin = false;
    public bool isHit;
    private void OnEnable()
    {
        base.OnEnable();
    }

    private void OnDisable()
    {
        base.OnDisable();
    }

    void Start()
    {
        base.Start();
        isWin = false;
        targetScore =  123;
        ScoreText.text = "0";
       
    }


    public void myClose()
    {
        if(isWin == false)
            this.Close(false, false, 0.01f, false, true, null);
    }
    public void UpdateScore()
    {
        score = 0;
        for (int i = 0; i < switcherArray.Count; i++)
        {
            // Index 0 weighs 128 and index 7 weighs 1. So with MyValue 1 the target 123 needs
            // indices 1, 2, 3, 4, 6 and 7 on (64+32+16+8+2+1).
            score += (int)(switcherArray[i].MyValue * Math.Pow(2,(7-i)));
        }
        ScoreText.text = score.ToString();
        if (score == targetScore)
        {
            print(" ~~~ i am win  ");
            isWin = true;
            tellDadIsFinish();
            Close(true, true, 1f, false, isHit, null);
        }

        if (AudioManager.instance != null)
        {
            AudioManager.instance.uiBtnMachineAudio();
        }
    }
}
