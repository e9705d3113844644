/*
 * Makes a button step through either a list of images or the characters of a string, one per
 * click. Clicks are ignored while the parent ClickChangeController disallows them, and every
 * accepted click ends by asking that controller to check for success.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OnlyShowOnePicManager : MonoBehaviour
{

    public OnlyShowOneType myType;
    [Header("图片")]
    public List<GameObject> changeGoList;
    [Header("显示字符")]
    public string readyToShowText;
    public Text myText;
    public int currentIndex;

    public int CurrentIndex { get { return currentIndex; } }

    public ClickChangeController myController;

    [Header("吸血鬼那关的特殊处理")]
    public AudioClip targetClip;
    public bool hasPlay;
    void Start()
    {
        myController = GetComponentInParent<ClickChangeController>();

        gameObject.GetComponent<Button>().onClick.AddListener(onClick);
        
        if (myType == OnlyShowOneType.PIC) {
            onlyShowcurrentImg();
        } else if (myType == OnlyShowOneType.TEXT) {
            myText = gameObject.GetComponentInChildren<Text>();
            onlyShowCurrentText();
        }
    }

    public void onClick() {
        print("on button click ");
        if (!myController.isCanClick) {
            return;
        }

        // Wraps to 0 past the end; for a 3-character string, index 2 becomes 3 and then 0.
        currentIndex += 1;
        if (myType == OnlyShowOneType.PIC) {
            if (currentIndex >= changeGoList.Count) {
                currentIndex = 0;
            }
            onlyShowcurrentImg();
        } else if (myType == OnlyShowOneType.TEXT) {
            print($" the value readytoShowText length is : {readyToShowText.Length}");
            if (currentIndex >= readyToShowText.Length) {
                currentIndex = 0;
            }
            onlyShowCurrentText();
        }

        // 对吸血鬼的特殊处理
        if (LevelLoader.instance.level == Config.HorrleStoryLevel && targetClip != null && currentIndex == 2 && AudioManager.instance != null && !hasPlay) {
            hasPlay = true;
            AudioManager.instance.itemTouch(targetClip);
        }


        myController.checkSuccess();
    }

    /// <summary>
    /// Hides every image before showing the current one, so exactly one stays visible.
    /// </summary>
    private void onlyShowcurrentImg() {
        foreach(GameObject go in changeGoList) {
            go.SetActive(false);
        }
        changeGoList[currentIndex].SetActive(true);
    }

    private void onlyShowCurrentText() {
        myText.text = readyToShowText[currentIndex].ToString();
    }
}
