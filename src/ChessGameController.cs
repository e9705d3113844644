/*
 * Runs a sliding puzzle in which blue pieces move only right and green pieces only left. A piece
 * either steps into an empty neighbour or jumps one piece of the other colour into the empty cell
 * beyond. A ChessBaby's click passes its index here, and clicks on empty cells move nothing. Every
 * click, whether or not it moved anything, schedules a success check 0.9 seconds later, which
 * closes the panel once the colours have swapped sides. The reset button restores the starting
 * layout.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections;

public class ChessGameController : BaseUIGameController
{
    public List<ChessBaby> myChessList;

    /// <summary>
    /// Both lists are indexed by position in myChessList, so it must hold no more than seven cells.
    /// The goal mirrors the start with the gap kept in the middle.
    /// </summary>
    List<ChessType> originChessTypeList = new List<ChessType> { ChessType.BLUE, ChessType.BLUE ,ChessType.BLUE  , ChessType.NONE , ChessType.GREEN , ChessType.GREEN ,ChessType.GREEN  };
    List<ChessType> successChessTypeList = new List<ChessType> { ChessType.GREEN, ChessType.GREEN, ChessType.GREEN, ChessType.NONE , ChessType.BLUE, ChessType.BLUE, ChessType.BLUE };

    public Button resetButton;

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
        resetButton.onClick.AddListener(reset);
    }




    public void onClick(int index)
    {
        ChessBaby temp = myChessList[index];
        if(temp.myType== ChessType.BLUE)
        {
            moveRight(temp, index);
        }
        else if (temp.myType == ChessType.GREEN)
        {
            moveLeft(temp,index);
        }

        // Plays even when the click moved nothing.
        if (AudioManager.instance != null)
        {
            AudioManager.instance.uiBtnMachineAudio();
        }
    }

    public void moveRight(ChessBaby currentChess,int index)
    {
        if (index< myChessList.Count)
        {
            if (index+1 <= myChessList.Count)
            {
                if (index+1 < myChessList.Count)
                {
                    if (myChessList[index + 1].myType == ChessType.NONE)
                    {
                        myChessList[index].changeChesss(ChessType.NONE);
                        myChessList[index + 1].changeChesss(ChessType.BLUE);
                    }
                }
            }
            // After a step the next cell is blue, so this jump test fails and one click moves a
            // piece at most once. Example: with cells 2, 3, 4 holding blue, green and empty,
            // clicking 2 empties it and makes 4 blue.
            if (index+2 < myChessList.Count)
            {
                if (myChessList[index+1].myType == ChessType.GREEN&& myChessList[index + 2].myType == ChessType.NONE)
                {
                    myChessList[index].changeChesss(ChessType.NONE);
                    myChessList[index + 2].changeChesss(ChessType.BLUE);
                }
            }
        }
        StartCoroutine(checkSuccessCor());

    }
    public void moveLeft(ChessBaby currentChess, int index)
    {
        if (index > 0)
        {
            if (index-1 >= 0)
            {
                if (myChessList[index-1].myType == ChessType.NONE)
                {
                    myChessList[index].changeChesss(ChessType.NONE);
                    myChessList[index - 1].changeChesss(ChessType.GREEN);
                }
            }
            // Mirror of the right jump: a green at 4 with blue at 3 and an empty 2 lands on 2.
            if (index - 2 >= 0)
            {
                if (myChessList[index - 1].myType == ChessType.BLUE && myChessList[index - 2].myType == ChessType.NONE)
                {
                    myChessList[index].changeChesss(ChessType.NONE);
                    myChessList[index - 2].changeChesss(ChessType.GREEN);
                }
            }
        }
        StartCoroutine(checkSuccessCor());
    }

    void checkSuccess()
    {
        print("i am in check Success ");
        // A check still pending from an earlier click finds the close already started.
        if (isFatherFinsih)
        {
            return;
        }
        // Stops at the first cell that differs from the goal and logs its index and both types, so
        // the close happens only when every cell matches.
        for (int i = 0; i < myChessList.Count; i++)
        {
            if (myChessList[i].myType != successChessTypeList[i])
            {
                print(i);
                print(string.Format(" the value my chess type is : {0}",myChessList[i].myType));
                print(string.Format(" the value success chess type is : {0}",successChessTypeList[i]));
                return;
            }
        }

        print("i am success in chess game");
        Close(true, true, 1f, false, isHit, null);
    }

    IEnumerator checkSuccessCor()
    {
        // WaitForSeconds uses scaled time, so pausing the time scale also delays the check.
        yield return new WaitForSeconds(0.9f);
       
        checkSuccess();
    }

    void reset()
    {

        // Only the cell types are restored; checks already scheduled still run, against the reset
        // board.
        for (int i = 0; i < myChessList.Count; i++)
        {
            myChessList[i].changeChesss(originChessTypeList[i]);
        }
    }
}
