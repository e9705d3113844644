using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's UI. itemList holds the props the player has, shown on the left.
/// </summary>
public class GameUIView : MonoBehaviour
{
    public List<DragDropScene> itemList = new List<DragDropScene>();

    // Shows the hidden prop child of that name and adds it to the held props.
    public void addProp(string propName)
    {
        foreach (DragDropScene prop in GetComponentsInChildren<DragDropScene>(true))
        {
            if (prop.name == propName)
            {
                prop.gameObject.SetActive(true);
                if (!itemList.Contains(prop))
                {
                    itemList.Add(prop);
                }
                return;
            }
        }
    }
}
