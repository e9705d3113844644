/*
 * Holds the grid row and column that setGrid assigns.
 */
using UnityEngine;

public class FrameDad : MonoBehaviour {
	public	int row;
	public	int column;
	void Start () {
		
	}

	void Update () {
		
	}

	public void setGrid(int _row,int _col){
		row = _row;
		column = _col;
	}
}
