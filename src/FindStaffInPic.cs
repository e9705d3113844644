/*
 * Runs a find-the-items panel. Clicking a button in staffList flies it to the matching entry of
 * showItemsList, and once every button has been clicked the panel closes and starts the machine
 * animation and sound.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class FindStaffInPic : BaseUIGameController {
	public	List<UnityEngine.UI.Button> staffList;
	public	List<GameObject> showItemsList;
	public	List<bool> isClickList;

	public  GameObject currentMachine;

	void OnDisable(){
		base.OnDisable ();
	}

	void Start () {
		base.Start ();
		for (int i = 0; i < staffList.Count; i++) {
			// Copies i so each listener keeps its own index; capturing i directly would give every
			// listener the final loop value.
			int tmpInt = i;
			staffList [i].onClick.AddListener (() => {
				this.clickStaffIndex (tmpInt);
			});
		}
		// Adds one false flag per button, so isClickList must start empty for its indexes to match
		// staffList.
		for (int i = 0; i < staffList.Count; i++) {
			this.isClickList.Add (false);
		}
	}
		
	public void clickStaffIndex(int index){
		print ("i am click");
		if(isClickList[index] == true){
			return;
		}
		isClickList [index] = true;
		Transform tmpTransform = staffList [index].gameObject.transform;
		Image tmpImage = staffList [index].transform.Find ("Image").GetComponentInChildren<Image> ();
		Image imagePop = showItemsList [index].gameObject.GetComponent<Image> ();
		var backSequece = DOTween.Sequence ();
		// The fade is inserted at time 0 and lasts as long as the three appended steps, 0.4 + 0.8
		// + 0.5 = 1.7 s. checkSuccess runs when the sequence starts, not when it ends.
		backSequece.AppendInterval (0.4f).Append (tmpTransform.DOMove (showItemsList[index].transform.position, 0.8f)).Append (imagePop.DOColor (Color.white, 0.5f)).Insert (0, tmpImage.DOFade (0, backSequece.Duration (true))).OnStart (() => {
			checkSuccess();
		});
	}

	public void checkSuccess(){
		foreach (bool tmpBool in isClickList) {
			if (tmpBool == false) {
				return;
			}
		}
	
		print ("every thing is click, ready to destroy... ");
		tellDadIsFinish ();
        changeGoListState();
        CloseCallBack backMethod = () =>
        {
            currentMachine.GetComponent<Animator>().SetBool("run", true);
        };

        Close(true,false,2.2f,false,false,backMethod);

		if (AudioManager.instance != null) {
			AudioManager.instance.mixMahcineRun ();
		}
	}
}
