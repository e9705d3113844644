using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// In the mirror levels: shows the objects of the world the player is in and hides the other's.
/// </summary>
public class MirrorLevelControl : MonoBehaviour
{
    public List<GameObject> normalGoList;
    public List<GameObject> mirrorGoList;

    public void enterMirror()
    {
        setWorld(true);
    }

    public void enterNormalWorld()
    {
        setWorld(false);
    }

    void setWorld(bool isMirror)
    {
        foreach (GameObject eachGo in normalGoList)
        {
            eachGo.SetActive(!isMirror);
        }
        foreach (GameObject eachGo in mirrorGoList)
        {
            eachGo.SetActive(isMirror);
        }
    }
}
