/*
 * Toggles an object between two visual states on each Hit, starting with initStateGo shown and
 * finialStateGo hidden. For a refrigerator, the sound call runs before the toggle and passes true
 * while initStateGo is still visible, false otherwise.
 */
using UnityEngine;

public class EnvOperation : MonoBehaviour {
	[Header("Go")]
	public	GameObject initStateGo;
	public	GameObject finialStateGo;
	public	ENV_Operation_TYPE envOperateType;
	void Start () {
		this.initStateGo.SetActive (true);
		this.finialStateGo.SetActive (false);
	}
		
	public void Hit(){
		playAudio ();
		changeState ();
	}

	private	void playAudio(){
		if (envOperateType == ENV_Operation_TYPE.REFRIGERATOR) {
			if (this.initStateGo.activeSelf == false) {
				if (AudioManager.instance != null) {
					AudioManager.instance.OperateFrigeraAudio (false);
				}
			} else {
				if(AudioManager.instance != null){
					AudioManager.instance.OperateFrigeraAudio (true);
				}
			}
		}
	}

	private void changeState(){
		print (" ready to change");
		this.initStateGo.SetActive (!this.initStateGo.activeSelf);
		this.finialStateGo.SetActive (!this.finialStateGo.activeSelf);
	}
}
