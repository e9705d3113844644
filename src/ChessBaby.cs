/*
 * One board cell that shows a blue piece, a green piece or neither by toggling two child objects.
 * It forwards clicks to the ChessGameController above it, which holds the move rules.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChessBaby : MonoBehaviour
{
    public GameObject blueGo;
    public GameObject greenGo;

    public ChessType myType;

    public ChessGameController myController;

    void Start()
    {
        // Overwrites any inspector value with the nearest parent controller, so the cell must sit
        // under one.
        myController = transform.GetComponentInParent<ChessGameController>();
        changeLook();
    }

 
    public void onClick(int inputIndex)
    {

        myController.onClick(inputIndex);
   
    }

    public void changeLook()
    {
        if (myType == ChessType.NONE)
        {
            blueGo.SetActive(false);
            greenGo.SetActive(false);
        }
        else if (myType == ChessType.BLUE)
        {
            blueGo.SetActive(true);
            greenGo.SetActive(false);
        }
        else if (myType == ChessType.GREEN)
        {
            blueGo.SetActive(false);
            greenGo.SetActive(true);
        }
    }

    /// <summary>
    /// The controller changes cells only through this call; setting myType alone would leave the
    /// visuals stale.
    /// </summary>
    public void changeChesss(ChessType targetChess)
    {
        myType = targetChess;
        changeLook();
    }
}
