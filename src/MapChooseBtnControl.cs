using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On each level button of the map: its title shows the level's number once the level is open.
/// </summary>
public class MapChooseBtnControl : MonoBehaviour
{
    public Text title;

    public void acitveTitle(int level)
    {
        title.gameObject.SetActive(true);
        title.text = level.ToString();
    }
}
