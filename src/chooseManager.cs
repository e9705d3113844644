/*
 * Runs a paged choice dialog. Start freezes the player, wires every success, fail and next-page
 * button, and shows only the first page. When an achievement index is set, Start also wires one
 * achievement button. A success click raises chooseSuccess and a fail click starts the Board's
 * fail ending; both then unfreeze the player and destroy this object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class chooseManager : MonoBehaviour
{
    public List<Button> successButtonList = new List<Button>();
    public List<Button> failButtonList = new List<Button>();
    public List<Button> nextPageList = new List<Button>();
    public List<GameObject> pageList = new List<GameObject>();
    /// <summary>
    /// 对应玩法失败时的播放背景音乐
    /// </summary>
    public Board myBoard;
    public ChooseToAchieveMentStruct achieveChoose;

    [Header("Taptap 版本")]
    public ChooseToAchieveMentStruct tapAchiChoose;
    public bool hasTapDifferent = false;

    public event System.Action chooseSuccess;
    public AchievementController myAchiCtrl;

    /// <summary>
    /// Starts at 1 because Start already shows page 0. Each next-page click shows
    /// pageList[currentPage] and then advances; with three pages, the first click shows page 1 and
    /// the second shows page 2.
    /// </summary>
    private int currentPage = 1;

    void Start()
    {
        // Board and Player are found by object name, not tag, so scene objects must carry exactly
        // those names.
        myBoard = GameObject.Find("Board").GetComponent<Board>();
        GameObject.Find("Player").GetComponent<PlayerMovement>().playerFreeze = true;
        myAchiCtrl = GameObject.FindWithTag("Achievement").GetComponent<AchievementController>();

        foreach (Button eachBtn in successButtonList)
        {
            eachBtn.onClick.AddListener(successClick);
        }

        foreach (Button eachBtn in failButtonList)
        {
            eachBtn.onClick.AddListener(failClick);
        }

        foreach (Button eachBtn in nextPageList)
        {
            eachBtn.onClick.AddListener(nextPageClick);
        }

        foreach (GameObject eachGo in pageList)
        {
            eachGo.SetActive(false);
        }
        pageList[0].SetActive(true);

        // An achiIndex of 0 leaves every achievement button unwired. With a Tap button assigned,
        // hasTapDifferent picks which of the two is shown and wired. Without one, the regular
        // button is wired and its visibility left as is.
        if (achieveChoose.achiIndex != 0)
        {
            if (tapAchiChoose.achiButoon != null)
            {
                if (hasTapDifferent)
                {
                    tapAchiChoose.achiButoon.gameObject.SetActive(true);
                    achieveChoose.achiButoon.gameObject.SetActive(false);
                    tapAchiChoose.achiButoon.onClick.AddListener(() =>
                    {
                        myAchiCtrl.activeDirection(tapAchiChoose.achiIndex);
                    });
                }
                else
                {
                    tapAchiChoose.achiButoon.gameObject.SetActive(false);
                    achieveChoose.achiButoon.gameObject.SetActive(true);
                    achieveChoose.achiButoon.onClick.AddListener(() =>
                    {
                        myAchiCtrl.activeDirection(achieveChoose.achiIndex);
                    });
                }
            }
            else
            {
                achieveChoose.achiButoon.onClick.AddListener(() =>
                {
                    myAchiCtrl.activeDirection(achieveChoose.achiIndex);
                });
            }
        }
    }

    void successClick()
    {
        // The event is raised before destruction so subscribers still run while this object
        // exists.
        chooseSuccess();
        destroyMyself();
    }

    void failClick()
    {
        // 播放失败 的背景音乐
        myBoard.StartFailFinish();
        destroyMyself();
    }

    void nextPageClick()
    {
        foreach (GameObject eachGo in pageList)
        {
            eachGo.SetActive(false);
        }
        pageList[currentPage].SetActive(true);
        currentPage++;
    }

    void destroyMyself()
    {
        // Unfreezing here undoes the freeze from Start, on both the success and the fail path.
        GameObject.Find("Player").GetComponent<PlayerMovement>().playerFreeze = false;
        Destroy(gameObject);
    }
}
