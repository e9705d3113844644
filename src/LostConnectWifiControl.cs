/*
 * Runs a wifi-signal minigame. Each button press raises the signal level when the line is in
 * place, and lowers it otherwise. One image per level is shown. Reaching the target level closes
 * the panel; any other result re-randomizes the line. A separate press counter fires an
 * achievement.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LostConnectWifiControl : BaseUIGameController
{
    [Header("wifi图片显示")]
    public List<GameObject> wifiImgList;
    public int currentWifiNum;

    /// <summary>
    /// Setting clamps negatives to 0 and redraws, so wifiImgList needs an entry for every level up
    /// to targetWifiNum.
    /// </summary>
    private int CurrentWifiNum {
        get { return currentWifiNum; }
        set {
            print(value);
            currentWifiNum = value >= 0 ? value : 0;
            showIndexWifiImg(currentWifiNum);
        }
    }

    public Button clickSliderBtn; //点击测试wifi按钮

    public LineManager myCuteLine;
    public int currentBtnClick; //当前按钮点击次数
    [Header("成就相关")]
    public int targetClickNum=9; //设定成就达到目标值

    public int targetWifiNum=5; //测试wifi目标信号数

    void Start()
    {
        base.Start();
        CurrentWifiNum = 0;
        clickSliderBtn.onClick.AddListener(buttonClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void showIndexWifiImg(int index)
    {
        foreach (GameObject item in wifiImgList)
        {
            item.SetActive(false);
        }
        wifiImgList[index].SetActive(true);
    }


    public void buttonClick()
    {
        currentBtnClick++;

        // With targetClickNum 9, the ninth press triggers and restarts the count, whether or not
        // the line was placed.
        if (currentBtnClick >= targetClickNum)
        {
            currentBtnClick = 0;
            GetComponent<UIAchievementTrigger>().TriggerAchievement();
        }
        

        print("On button click");
        if (myCuteLine.isInRightPlace())
        {
            CurrentWifiNum++;
        }
        else
        {
            if (currentWifiNum > 0)
            {
                CurrentWifiNum--;
            }
        }

        // Checked after the update: at level 4, a correct press reaches 5 and wins.
        if (currentWifiNum == targetWifiNum)
        {
            print("Win ~~~~~~~~~~~~~~");
            changeGoListState();
            Close(true, true, 0.5f,false,false,null,true);
        }
        else{
            myCuteLine.resetRandomValue(currentWifiNum);
        }
    }
}
