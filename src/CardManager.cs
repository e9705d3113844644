/*
 * Runs a card-ordering puzzle. On enable it merges the Board's found names into hasCard. In
 * card-story mode it then shows only the card parts whose names have been found and deletes the
 * matching entries from the UI view's item list. checkResult reads the CardDrag child under each
 * FrameDad in list order and compares those names position by position with correctOrder. When
 * every frame is filled and the order matches, it marks the puzzle finished and calls the
 * inherited Close, attaching a callback chosen by game mode: a machine animation, the car trigger,
 * or the linked Item's action.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 拿到 卡片 的 大脚本
/// </summary>
public class CardManager : BaseUIGameController
{
    /// <summary>
    /// 判断自己全放对了没
    /// </summary>
    bool isCorrect = false;
    /// <summary>
    /// 调试模式的 正确 的 顺序
    /// </summary>
    public List<string> correctOrder = new List<string>() { "card2", "card3", "card4" };

    /// <summary>
    /// 总卡片的 和 有的 gameObject 对应的 字符串
    /// </summary>
    public List<string> totalCard = new List<string>() { "card2", "card3", "card4" };
    /// <summary>
    /// 这个是从 Board 继承过来的
    /// </summary>
    [Header("Card Stroy Game 里面才有收集解锁的机制")]
    public List<string> hasCard = new List<string>() { "card2", "card3" };

    /// <summary>
    /// 总卡片的 和 有的 gameObject 对应的 字符串 转换成的 bool 判断是不是已经有了
    /// </summary>
    public Dictionary<string, bool> isFindDic = new Dictionary<string, bool>();

    /// <summary>
    /// 是不是已经结束了
    /// </summary>
    public bool isFinish = false;
    /// <summary>
    /// Passed straight through as the fourth argument of Close in the card-story branch of
    /// checkResult; nothing in this class changes it.
    /// </summary>
    public bool isTriggerSuccess = false;
    /// <summary>
    /// Optional Item acted on once the close finishes in card-story mode: Hit() when its type is
    /// GetItem, otherwise its changeGoListState(). When null, Close is called with no callback.
    /// </summary>
    public Item myUITriggerItem;

    private Board myBoard;
    private GameUIView myUIControl;

    /// <summary>
    /// 常规游戏 还是 货柜游戏
    /// </summary>
    public RANGE_GAME_TYPE rangeGameType;

    /*
     * card Drag 会去找 card Drag List ，然后再去找框
     * 这里是链接到 lsit 这里
     * 是拿到所有的卡片，然后检查是已经拿到了还是没有
     * 没有拿到的都隐藏，拿到了的才显示
     * */
    [Header("所有的 card part")]
    public List<GameObject> cardPartList = new List<GameObject>();

    /// <summary>
    /// Order matters: the card found under element i is compared with correctOrder[i]. Frames
    /// beyond correctOrder's length must still hold a card for the check to pass, but their names
    /// are not compared.
    /// </summary>
    [Header("按顺序的 frameDad")]
    public List<FrameDad> frameDadList = new List<FrameDad>();

    [Header("柜子玩法")]
    /// <summary>
    /// 打开的时候需要隐藏的 gameobject
    /// </summary>
    public List<GameObject> activeGoListInSheftGame = new List<GameObject>();

    [Header("MovieName")]
    public MovieCategory movieCategory;

    /// <summary>
    /// In shelf mode a non-null machine takes precedence over the level check. Its Animator gets
    /// the bool "run" set to true only when the close finishes, not when the order is confirmed.
    /// </summary>
    [Header("六王子那关的特殊配置")]
    /// <summary>
    /// 对应机器人的那个 策略
    /// firstDrug 是 ‘活性药’
    /// lastOne 是 ‘眩晕药’
    /// </summary>
    public GameObject currentMachine;
    /// <summary>
    /// 如果是找到 眩晕药 那就是 true，否则是 false
    /// </summary>
    public bool isLastMachine = false;

    [Header("当你老了那一关的特殊配置")]
    public GameObject targetCarGo;


    private void Awake()
    {
        // Both lookups go by tag and run before OnEnable reads them, so objects tagged Board and
        // UI carrying these components must already exist in the scene.
        myBoard = GameObject.FindWithTag("Board").GetComponent<Board>();
        myUIControl = GameObject.FindWithTag("UI").GetComponent<GameUIView>();
    }

    private void OnEnable()
    {
        //显示自己后，隐藏背景
        base.OnEnable();
        // Adds only names from the Board's hasFindNovel list that are not yet in hasCard, so
        // re-enabling does not append the same name twice.
        foreach (string eachHas in myBoard.hasFindNovel)
        {
            if (!hasCard.Contains(eachHas))
            {
                hasCard.Add(eachHas);
            }
        }

        if (rangeGameType == RANGE_GAME_TYPE.CARD_STORY_GAME)
        {
            // Maps every totalCard name to whether it is collected; collected names missing from
            // totalCard get no entry. Example: totalCard card2, card3, card4 with hasCard card2,
            // card3 gives card4 false.
            totalCard.ForEach(i => isFindDic[i] = hasCard.Contains(i));

            foreach (GameObject eachCard in cardPartList)
            {
                eachCard.SetActive(false);
            }

            for (int i = 0; i < cardPartList.Count; i++)
            {
                // Pairs cardPartList and totalCard by index, so totalCard needs at least as many
                // entries as cardPartList. With the example above, the third part stays hidden.
                cardPartList[i].SetActive(isFindDic[totalCard[i]]);
            }

            //删除左边那些图片 已经关掉了的
            List<DragDropScene> itemList = myUIControl.itemList;
            List<int> finishIndex = new List<int>();
            // Records the position of each UI item whose GameObject name is already collected, so
            // those items can be deleted below.
            foreach (DragDropScene each in itemList)
            {
                if (hasCard.Contains(each.name))
                {
                    finishIndex.Add(itemList.IndexOf(each));
                }
            }
            //因为删除的影响
            for (int i = itemList.Count; i >= 0; i--)
            {
                if (finishIndex.Contains(i))
                {
                    DragDropScene tmp = itemList[i];
                    print(hasCard.Count);
                    print(tmp.name);
                    print("i have catch what i have");
                    tmp.deleteProp();
                }
            }
        }
    }

    private void OnDisable()
    {
        base.OnDisable();
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    //等指定秒数再关闭自己
    IEnumerator reallyClose(float waitSecond)
    {
        // The time scale is restored first because WaitForSeconds counts scaled time; at a scale
        // of 0 the wait would never finish.
        Time.timeScale = 1;
        yield return new WaitForSeconds(waitSecond);
        print("In Close Enumerator");
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    /// <summary>
    /// 检查看哪些卡片需要显示
    /// </summary>
    /// <param name="hasFindCard"></param>
    public void checkFind(List<string> hasFindCard)
    {
        // Only turns parts on, by matching GameObject names against the list; parts already
        // visible stay visible and none are hidden here.
        print("check find");
        foreach (GameObject eachCard in cardPartList)
        {
            if (hasFindCard.Contains(eachCard.name))
            {
                eachCard.SetActive(true);
            }
        }
    }


    public void checkResult()
    {
        print("check result");
        List<string> startCardList = new List<string>();
        foreach (FrameDad fa in frameDadList)
        {
            // Any frame without a CardDrag child ends the check at once with nothing changed, so
            // the puzzle can finish only after every frame is filled.
            if (fa.gameObject.GetComponentInChildren<CardDrag>() == null)
            {
                return;
            }
            startCardList.Add(fa.gameObject.GetComponentInChildren<CardDrag>().gameObject.name);
            print(fa.gameObject.GetComponentInChildren<CardDrag>().gameObject.name);
        }

        print("everything exist");
        foreach (var item in startCardList)
        {
            print(item);
        }
        foreach (var item in correctOrder)
        {
            print(item);
        }

        // Example: frames holding card2, card4, card3 checked against card2, card3, card4 stop at
        // i = 1 and log card4 with card3.
        for (int i = 0; i < correctOrder.Count; i++)
        {
            if (startCardList.Count <= i || startCardList[i] != correctOrder[i])
            {
                print(string.Format(" the wrong item is : {0} {1}", i < startCardList.Count ? startCardList[i] : "", correctOrder[i]));
                return;
            }
        }

        isFinish = true;

        //Ending
        // 关闭自己的父节点
        if (isFinish)
        {
            #region Sheft Game

            // In shelf mode the inherited changeGoListState runs first, then exactly one Close
            // call follows: with the machine callback when currentMachine is set, else with the
            // car callback on level 15 (WhenYouAreOld), else with no callback.
            if (rangeGameType == RANGE_GAME_TYPE.SHELF_GAME)
            {
                // 关闭自己的父节点
                changeGoListState();

                // 开门咯
                if (currentMachine != null)
                {

                    CloseCallBack callBack = new CloseCallBack(() =>
                    {
                        // 比如眩晕药的 那个档子事 要在关掉自己的时候执行
                        currentMachine.GetComponent<Animator>().SetBool("run", true);
                    });

                    // The machine sound plays only when an AudioManager instance exists.
                    if (AudioManager.instance != null)
                    {
                        AudioManager.instance.mixMahcineRun();
                    }

                    if (isLastMachine)
                    {
                        // Only the last machine reports to the object tagged successTrigger, and
                        // it does so immediately rather than after the close delay.
                        SuccessTrigger tmp = GameObject.FindWithTag("successTrigger").GetComponent<SuccessTrigger>();
                        tmp.checkLevelSixPrinceAchi();
                        tmp.addCounter();
                    }
                    Close(true, true, 1, false, true, callBack);
                }
                else if (LevelLoader.instance.level == Config.WhenYouAreOld)
                {
                    // start Car
                    CloseCallBack callBack = new CloseCallBack(() =>
                    {
                        carLevelCallBack();
                    });
                    Close(true, true, 1, false, true, callBack);
                }
                // 正常情况直接关掉即可
                else
                {
                    Close(true, true, 1, false, true);
                }

                foreach (var eachGo in activeGoListInSheftGame)
                {
                    eachGo.SetActive(eachGo.activeSelf);
                }
                return;
            }

            #endregion

            // Card-story mode picks at most one callback from myUITriggerItem's type. Any other
            // game type only sets isFinish and returns without closing.
            if (rangeGameType == RANGE_GAME_TYPE.CARD_STORY_GAME)
            {
                // 对于一般的游戏 自己控制显示和存储状态
                CloseCallBack callBack = null;
                if (myUITriggerItem != null)
                {
                    if (myUITriggerItem.itemType == Item_type.GetItem)
                    {
                        callBack = new CloseCallBack(() =>
                        {
                            myUITriggerItem.Hit();
                        });
                    }
                    else
                    {
                        callBack = new CloseCallBack(() =>
                        {
                            myUITriggerItem.changeGoListState();
                        });
                    }
                }
                if (callBack != null)
                {
                    Close(true, true, 1.0f, isTriggerSuccess, true, callBack);
                }
                else
                {
                    Close(true, true, 1.0f, isTriggerSuccess, true);
                }
            }
        }
    }
    //找到当你老了那一关，对于汽车的启动
    public void carLevelCallBack()
    {
        // The CarTrigger object is looked up at call time; if none exists nothing happens. When
        // found, it must carry UserDriverTrigger.
        GameObject tmpGo = GameObject.FindWithTag("CarTrigger");
        if (tmpGo != null)
        {
            print("get tmp Go");
            tmpGo.GetComponent<UserDriverTrigger>().Run();
        }
    }

}
