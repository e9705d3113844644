/*
 * On Start, hides every direct child of this object, then activates each listed GameObject,
 * including listed objects that are not children.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一开始会把所有的孩子清空，分开在把需要的孩子放入显示
/// </summary>
public class ControlActiveInChildren : MonoBehaviour
{
    public List<GameObject> readyToActiveGoList = new List<GameObject>();

    void Start()
    {
        //隐藏所有子节点
        int tmpCount = transform.childCount;
        for (int i = 0; i < tmpCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }

        //在需要的子节点
        foreach (var item in readyToActiveGoList)
        {
            item.SetActive(true);
        }
    }
}
