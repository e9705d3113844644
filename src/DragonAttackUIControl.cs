/*
 * Runs a tap-timed dragon minigame UI. Each tap stops the line, costs one health and plays a
 * drop-and-return tween of the hand before restarting the line, while Operate applies staff
 * outcomes to health and attack. The onclick flag blocks taps during the tween and after a win or
 * loss, and both properties redraw their icon lists on every assignment. Enabling the object
 * resets the round.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class DragonAttackUIControl : BaseUIGameController
{
    public GameObject machineHandGo;

    public Button clickBtn;

    public LineManager line;

    public bool onclick;

    public int currentAttack;

    #region 显示
    [Header("显示")]
    public List<GameObject> bloodList;
    public List<GameObject> attackList;
    #endregion

    #region 元素
    [Header("Dragon")]
    public GameObject dragon;
    #endregion

    #region 属性
    [Header("属性")]
    public int currentBlood = 5;

    public int maxBlood = 5;

    public int maxAttack = 3;


    /// <summary>
    /// The setter hides the first maxAttack icons, then shows the first value of them, so
    /// attackList needs at least maxAttack entries and the value must stay between 0 and maxAttack.
    /// </summary>
    public int CurrentAttack { 
        get {
            return currentAttack;
        }
        set {
            currentAttack = value;
            for (int i = 0; i < maxAttack; ++i) {
                attackList[i].SetActive(false);
            }
            for (int i = 0; i < currentAttack; ++i) {
                attackList[i].SetActive(true);
            }
        } 
    }

    public int CurrentBlood { 
        get { 
            return currentBlood;
        }
        set {
            currentBlood = value;
            for (int i = 0; i< maxBlood;++i) {
                bloodList[i].SetActive(false);
            }
            for (int i = 0; i < currentBlood; ++i) {
                bloodList[i].SetActive(true);
            }
        }
    }
    #endregion

    void OnEnable()
    {
        base.OnEnable();
        resetGame();
    }

    void OnDisable()
    {
        base.OnDisable();
    }

    void Start()
    {
        base.Start();
        clickBtn.onClick.AddListener(click);
        // Self-assignment runs the setters so the icons match the serialized values.
        CurrentAttack = CurrentAttack;
        CurrentBlood = CurrentBlood;
    }

    public void click()
    {
        print("i am click ");
        // Ignores taps until finishAnim clears the flag.
        if (onclick) return;
        line.stop();
        onclick = true;
        CurrentBlood--;
        // A tap that takes the last health loses the round, as a Dead staff does.
        if (currentBlood <= 0) {
            dragon.GetComponent<Animator>().SetTrigger("fire");
            Close(false, false, 0.5f);
        }

        // The timeline waits 0.5s, lowers the hand 50 units in 0.5s, waits 0.5s and raises it in
        // 0.5s, so finishAnim runs 2s after the tap.
        var seq = DOTween.Sequence();
        seq.AppendInterval(0.5f)
            .Append(machineHandGo.transform.DOLocalMoveY(-50f, 0.5f, false))
            .AppendInterval(0.5f)
            .Append(machineHandGo.transform.DOLocalMoveY(0, 0.5f, false))
            .OnComplete(() => {
                finishAnim();
            });
    }

    public void finishAnim() {
        onclick = false;
        line.restart();
    }

    /// <summary>
    /// The fields are set first and then assigned through the properties so that the icons redraw.
    /// </summary>
    public void resetGame() {
        currentBlood = maxBlood;
        currentAttack = 0;
        CurrentAttack = currentAttack;
        CurrentBlood = currentBlood;
        onclick = false;

        // Resets every DrogonStaffControl under this object, including inactive ones are not,
        // since the default call skips them.
        var drogons = gameObject.GetComponentsInChildren<DrogonStaffControl>();
        foreach (var item in drogons)
        {
            item.reset();
        }

    }


    #region 逻辑
    public void Operate(DragonLevelStaffCategory category)
    {
        print(string.Format(" the value input categroy is : {0}", category));
        // 物品是阻碍, 血量 -1
        if (category == DragonLevelStaffCategory.Dead) {
            CurrentBlood --;
            if (currentBlood <= 0) {
                print("@@@@ 失败");

                dragon.GetComponent<Animator>().SetTrigger("fire");
                onclick = true;
                Close(false, false, 0.5f);
            }

        } else if (category == DragonLevelStaffCategory.Shield) { // 物品不阻碍, 也不配合
            // Health is capped at maxBlood: at 5 of 5 a Shield changes nothing.
            if (currentBlood < maxBlood) {
                CurrentBlood ++;
            }
        } else if (category == DragonLevelStaffCategory.Sword) { // 物品是配合
            CurrentAttack ++;
            // With maxAttack 3, the third Sword wins and closes the UI after 1s.
            if (currentAttack == maxAttack) {
                print("@@@@胜利");
                changeGoListState();
                onclick = true;
                Close(true, true, 1);
            }
        }
    }

    #endregion

}
