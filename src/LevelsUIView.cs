/*
 * Builds the level-select screen from progress saved in PlayerPrefs: level buttons up to the
 * highest unlocked level get a click handler, extra info objects appear once a saved flag is 1,
 * and the hidden level button appears only when three saved memory flags are all 1. Clicking a
 * level stores its number in LevelLoader, calls LoadLevel, then switches to the scene named
 * "CutScene"; the home button switches to "Home".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class LevelsUIView : MonoBehaviour
{
    // 所有的按钮
    public GameObject levels;
    public Button homeBtn;

    [Header("隐藏关卡相关")]
    public List<GameObject> hiddenInfoLevels;

    public Button hiddenLevelBtn;

    public GameObject hiddenLevelGo;

    // 初始化
    void Start()
    {

        // Defaults to 1 when nothing is saved, so on a fresh save only the first button is wired.
        int maxLevel = PlayerPrefs.GetInt(Config.currentPlayMaxLevel, 1);

        // 让按钮可以控制关卡
        Button[] buttonArr = levels.GetComponentsInChildren<Button>();
        // Buttons are numbered from 1 in GetComponentsInChildren order; with maxLevel 3 and five
        // buttons, buttons 1 to 3 get listeners and titles while 4 and 5 get neither.
        for (int i = 1; i <= buttonArr.Length; i++)
        {
            print(i);
            if (i <= maxLevel)
            {
                // A per-iteration copy, because the lambda would otherwise capture the shared loop
                // variable and every button would pass its final value.
                int levelCounter = i;
                buttonArr[i - 1].onClick.AddListener(() => ClickLevelButton(levelCounter));
                buttonArr[i - 1].gameObject.GetComponent<MapChooseBtnControl>().acitveTitle(i);
                // 激活对应的关卡  说白了就是写上具体的数字呗 
            }
        }


        // home按钮的激发
        homeBtn.onClick.AddListener(returnHome);

        // 用于做关卡的显示
        if (PlayerPrefs.GetInt(Config.isFinishTwentyLevels, 0) == 1)
        {
            // 打开所有的隐藏关卡
            foreach (GameObject hiddenInfoLevel in hiddenInfoLevels)
            {
                hiddenInfoLevel.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject hiddenInfoLevel in hiddenInfoLevels)
            {
                hiddenInfoLevel.SetActive(false);
            }
        }

        // 判定出现隐藏关卡
        int is_can_show_hiddenLevel_1 = PlayerPrefs.GetInt(Config.isCollectMemory1, 0);
        int is_can_show_hiddenLevel_2 = PlayerPrefs.GetInt(Config.isCollectMemory2, 0);
        int is_can_show_hiddenLevel_3 = PlayerPrefs.GetInt(Config.isCollectMemory3, 0);

        if (is_can_show_hiddenLevel_1 == 1 && is_can_show_hiddenLevel_2 == 1 && is_can_show_hiddenLevel_3 == 1)
        { // 显示隐藏关卡
            hiddenLevelGo.SetActive(true);
            hiddenLevelBtn.onClick.AddListener(() => ClickLevelButton(Config.HiddenLevel));
        }
        else
        {
            hiddenLevelGo.SetActive(false);
        }
    }
    // 跳转到具体的关卡中去
    public void ClickLevelButton(int levelIndex)
    {
        LevelLoader.instance.level = levelIndex;
        LevelLoader.instance.LoadLevel();
        
        print($" the value in map scene level is : {levelIndex}");
        SceneManager.LoadScene("CutScene");

        if (AudioManager.instance != null)
        {
            AudioManager.instance.menuBtnClickAudio();
        }
    }

    public void returnHome()
    {
        SceneManager.LoadScene("Home");

        if (AudioManager.instance != null)
        {
            AudioManager.instance.menuBtnClickAudio();
        }
    }


}
