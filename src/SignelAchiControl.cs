using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One slot of the achievement scene.
/// </summary>
public class SignelAchiControl : MonoBehaviour
{
    public Image achiImage;
    public Text titleText;
    public Text descText;

    public void Init(Sprite sprite, string title, string desc)
    {
        achiImage.sprite = sprite;
        titleText.text = title;
        descText.text = desc;
    }
}
