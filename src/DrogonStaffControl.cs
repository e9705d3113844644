/*
 * Moves a staff when something enters its 2D trigger, after reporting the staff's category to the
 * DragonAttackUIControl on a parent. A Dead staff drops 30 units and returns after 1.3 s. Any
 * other staff stays down until reset raises it 30 units.
 */
using UnityEngine;
using DG.Tweening;

public class DrogonStaffControl : MonoBehaviour {
	public	DragonLevelStaffCategory category;
	public	DragonAttackUIControl myControl;
	public	bool hasMoved;
	void Start () {
		this.myControl = GetComponentInParent<DragonAttackUIControl>();
	}
    
    public void OnTriggerEnter2D(Collider2D other){
		print ("~~~ i am enter trigger");
		myControl.Operate(this.category);
		if(this.category == DragonLevelStaffCategory.Dead){
			var mySequence=DOTween.Sequence();

			mySequence.Append(this.transform.DOLocalMoveY(-30,0.5f)).AppendInterval (0.3f).Append (this.transform.DOLocalMoveY(0,0.5f));
		}else{
			this.transform.DOLocalMoveY(-30,0.5f);
			hasMoved = true;
		}
    }

	public void reset(){
		if (this.category != DragonLevelStaffCategory.Dead && hasMoved) {
			hasMoved = false;
			this.transform.localPosition = new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y + 30, this.transform.localPosition.z);
		}
	}

    
}
