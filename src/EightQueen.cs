/*
 * Runs a queens puzzle on a grid of FrameDad cells. Start gives each cell a row and column, and
 * Update calls check about once a second. check rebuilds a 0/1 board from the cells that hold a
 * CardDrag, then tests each occupied cell with checkResult, which flashes any conflicting pair
 * red. When size occupied cells pass, it marks the puzzle finished, toggles the controller's
 * object list and closes the UI; the close callback starts the machine animation and sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
public class EightQueen :BaseUIGameController  {
	public	GameObject gridGo;
	public	int size=6;
	public	GameObject FailGo;
	public	GameObject SuccessGo;
	public	List<List<int>> chessBoardValue=new List<List<int>>();
	public	List<FrameDad> myFrameDadList;
	public	GameObject currentMachine;
    public	float timer;
	public  bool isFinish;
    void Start () {
		base.Start ();
		for (int i = 0; i < size; i++) {
			chessBoardValue.Add (new List<int>(){0,0,0,0,0,0});
		}
		FrameDad[] arrayFrameDad = gridGo.transform.GetComponentsInChildren<FrameDad> ();
		foreach (var tmpFrameDad in arrayFrameDad) {
			myFrameDadList.Add (tmpFrameDad);
		}
		// Cells are numbered in hierarchy order: index i gets row i / size and column i % size.
		// flickertheLocation relies on the same mapping, index = row * size + column, and the grid
		// needs at least size * size FrameDad children.
		for(int i=0;i<size*size;i++){
			int row = i/size;
			int column = i%size;
			print(string.Format(" the value row & col is : {0} {1}",row,column));
			myFrameDadList[i].setGrid (row, column);
		}
	}

	void Update () {
        timer += Time.deltaTime;
        if(timer >1.0f){
            check();
            timer = 0;
        }
    }
    
	public void check(){
		// Once finished, polling leaves the board untouched.
		if (isFinish) {
			return;	
		}
        chessBoardValue =new List<List<int>>();
		print (" in check");
		for (int i = 0; i < size; i++) {
			chessBoardValue.Add (new List<int>(){0,0,0,0,0,0});
		}
		foreach (FrameDad tmpFrameDad in myFrameDadList) {
			if (tmpFrameDad.gameObject.GetComponentInChildren<CardDrag> () != null) {
				chessBoardValue[tmpFrameDad.row][tmpFrameDad.column] = 1;
			}
		}
		// The scan stops at the first conflicting queen, so success needs size occupied cells to
		// pass before any conflict is met.
		int count = 0;
        foreach (FrameDad tmpFrameDad in myFrameDadList)
        {
            if (tmpFrameDad.gameObject.GetComponentInChildren<CardDrag>() != null)
            {
                bool result = checkResult(tmpFrameDad.row, tmpFrameDad.column);
                print(string.Format(" the baWangHou value is : {0}", result));
                if (!result)
                {
                    break;
                }
                else
                {
                    count++;
                    if (count == size)
                    {
                        print("success");
                        isFinish = true;
                        CloseCallBack backMethod = () =>
                        {
                            machineCloseCallBack();
                        };
                        changeGoListState();

                        Close(true, false, 1.0f, false,false, backMethod);
                    }
                }
            }
        }
	}

	public void machineCloseCallBack(){
		currentMachine.GetComponent<Animator>().SetBool("run",true);
        if (AudioManager.instance != null)
        {
            AudioManager.instance.mixMahcineRun();
        }
	}

	public bool checkResult(int row,int column){
		for(int i=0;i<this.size;i++){
			if (i != column && chessBoardValue [row] [i] == 1) {
				flickertheLocation (row,column,row, i);
				return false;
			}	
		}

		for (int i = 0; i < this.size; i++) {
			if (i != row && chessBoardValue [i] [column] == 1) {
				flickertheLocation (row, column, i, column);
				return false;
			}
		}

		// Walks back to the top-left end of the down-right diagonal. For row 2, column 3 on a grid
		// of 6, the scan starts at (0,1) and checks (0,1), (1,2), (3,4) and (4,5), skipping the
		// queen's own row and column.
		int tmpRow2 = (row > column) ? (row - column) : 0;
		int tmpCol2 = (column > row) ? (column - row) : 0;
		int tmpRow = row;
		int tmpCol = column;
		// Moves up-right while strictly inside the board, then scans down-left. From (2,3) the
		// start becomes (0,5), and the scan covers (0,5), (1,4), (3,2), (4,1) and (5,0).
		while(tmpCol > 0 && tmpCol < (size-1) && tmpRow > 0 && tmpRow < (size-1)){
			tmpRow--;
			tmpCol++;
		}
		while (tmpRow2 < size && tmpCol2 < size) {
			if (tmpRow2 != row && tmpCol2 != column && chessBoardValue [tmpRow2] [tmpCol2] == 1) {
				flickertheLocation (row, column, tmpRow2, tmpCol2);
				return false;
			}
			tmpRow2++;
			tmpCol2++;
		}

		while (tmpCol >= 0 && tmpRow < size) {
			print (string.Format (" the value tmp2Col & tmp2Row is : {0} {1}", tmpCol, tmpRow));
			if (chessBoardValue [tmpRow] [tmpCol] == 1 && tmpRow != row && tmpCol != column) {
				flickertheLocation (row, column, tmpRow, tmpCol);
				return false;
			}
			tmpCol--;
			tmpRow++;
		}

		return true;
	}
		
	/// <summary>
	/// Tweens both cells from red back to their current color over one second.
	/// </summary>
	public void flickertheLocation(int row1,int column1,int row2,int column2){
		print ("i am in flickertheLocation");
		myFrameDadList [row1 * size + column1].gameObject.GetComponent<Image> ().DOColor (Color.red, 1).From ();
		myFrameDadList [row2 * size + column2].gameObject.GetComponent<Image> ().DOColor (Color.red, 1).From ();
	}
}
