/*
 * Wires the two popup buttons: replay loads the Main scene asynchronously, and back loads the Home
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class FailPopupView : MonoBehaviour {
	public	UnityEngine.UI.Button backBtn;
	public	UnityEngine.UI.Button replayBtn;
	void Start () {
		replayBtn.onClick.AddListener (replay);
		backBtn.onClick.AddListener (backToMap);
	}

	void replay(){
		SceneManager.LoadSceneAsync ("Main");
	}

	void backToMap(){
		SceneManager.LoadSceneAsync ("Home");
	}
}
