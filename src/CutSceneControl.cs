using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The CutScene scene: shows the cut scene of the level being entered, and goes on to "Main" on a
/// tap, or at once where the level has none.
/// </summary>
public class CutSceneControl : MonoBehaviour {

    // set in the inspector
    public List<LevelCutSceneGoPair> levelCutSceneGoPairList;

    // Use this for initialization
    void Start () {
        bool isShowCutScene = false;
        foreach (LevelCutSceneGoPair pair in levelCutSceneGoPairList)
        {
            bool isThisLevel = pair.levelIndex == LevelLoader.instance.level;
            pair.cutSceneGo.SetActive(isThisLevel);
            isShowCutScene = isShowCutScene || isThisLevel;
        }
        if (!isShowCutScene)
        {
            SceneManager.LoadScene("Main");
        }
    }

    void Update () {
        if (Input.GetMouseButtonDown(0) && levelCutSceneGoPairList.Exists(pair => pair.cutSceneGo.activeSelf))
        {
            SceneManager.LoadScene("Main");
        }
    }
}
