/*
 * Serializable pair tying a level index to a GameObject, so lists of it are editable in the
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public struct LevelCutSceneGoPair
{
    public int levelIndex;
    public GameObject cutSceneGo;

    public LevelCutSceneGoPair(int inputIndex, GameObject inputGo)
    {
        this.levelIndex = inputIndex;
        this.cutSceneGo = inputGo;
    }
}
