/*
 * Drives an on-screen numeric keypad. buttonClick appends each pressed digit and counts the press.
 * Each frame, Update checks the input with the mode chosen by passwordCheckType, then lights one
 * star image per press. The expected length comes from currentPassword in Start. A correct code
 * can register a fire, destroy the success object, close the panel, hand a state string to the
 * level state manager, or fire an achievement for the alternative code. Wrong or overlong entries
 * clear the input so the player starts again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CodeKeyboard : BaseUIGameController
{

    /// <summary>
    /// isDestroyAfterFinish, isShowItemAfterFinish and isFinishGame are passed as the first, second
    /// and fourth arguments of Close on a win in the two single-password modes.
    /// </summary>
    [Header("Close 配置")]
    public bool isDestroyAfterFinish = true;
    public bool hasAudio = true;

    /// <summary>
    /// 是不是已经输入正确了
    /// </summary>
    public bool isWin = false;
    /// <summary>
    /// 正确的密码
    /// </summary>
    public string currentPassword = "424";
    /// <summary>
    /// 输入过程中的暗格实时显示
    /// </summary>
    string passwordInput;
    /// <summary>
    /// 目标到底是几位密码呢
    /// </summary>
    private int targetCodeNum;
    /// <summary>
    /// 目前已经有了几位了
    /// </summary>
    private int currentInputNum;
    /// <summary>
    /// 成功密码对应的成就 替代密码  DroJump 和 DroFail
    /// </summary>
    public string currentAchievePassword = "404";
    /// <summary>
    /// 是不是关掉自己以后展现目标物品
    /// </summary>
    public bool isShowItemAfterFinish = false;
    /// <summary>
    /// 是不是结束了玩法
    /// </summary>
    public bool isFinishGame = false;
    /// <summary>
    /// 需要一个uiachiTrigger判断密码是否为触发成就的密码
    /// </summary>
    public UIAchievementTrigger uiachiTrigger;

    [Header("UI")]
    public Button close;
    /// <summary>
    /// 代替正常 Code 填数位的表示的 圆圈图片 Go List
    /// </summary>
    public List<GameObject> starGoList = new List<GameObject>();

    public GameObject suceessGo;

    /// <summary>
    /// Selects which checker Update runs. A value matching none of the three modes leaves input
    /// unchecked, though the stars still follow the press count.
    /// </summary>
    public PassWordCheckType passwordCheckType;

    /// <summary>
    /// Each password here must be as long as currentPassword, because the multi-state check
    /// compares only once the press count equals that length.
    /// </summary>
    [Header("input all check multi state")]
    public List<PasswordStatePair> passwordStatePairList = new List<PasswordStatePair>();
    public GameObject triggerGo;

    [Header("各种不得不做的傻逼配置")]
    public bool isRegisterSomething = false;
    public FireCategory fireCategory;
    public bool isGuitar = false;

    [Header("声音")]
    public BTN_CLICK_AUDIO_TYPE btnClickAudioType = BTN_CLICK_AUDIO_TYPE.TYPE;

    private void OnEnable()
    {
        base.OnEnable();
    }

    private void OnDisable()
    {
        base.OnDisable();
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
        // The target length is the password length, e.g. 3 for 424.
        targetCodeNum = currentPassword.Length;
        passwordInput = string.Empty;
        // Taken from this GameObject, replacing any inspector value; it may be null, and the
        // achievement branch checks for that.
        uiachiTrigger = GetComponent<UIAchievementTrigger>();
        starGoList.ForEach(x => x.SetActive(false));
    }
    /// <summary>
    /// 用于记录输入
    /// </summary>
    void Update()
    {
        // Checks run before the stars are redrawn, so an entry cleared in this frame already shows
        // no stars.
        if (passwordCheckType == PassWordCheckType.EveryInputCheck)
            everyInputCheck();
        else if (passwordCheckType == PassWordCheckType.InputAllCheck)
        {
            // InputAllCheck stops being checked once isWin is set, whereas everyInputCheck guards
            // its close with isWin itself.
            if (!isWin)
                allInputCheck();
        }
        else if (passwordCheckType == PassWordCheckType.InputAllCheckMultiState)
        {
            allInputCheckMultiStateChange();
        }
        starGoList.ForEach(x => x.SetActive(false));
        // starGoList needs at least targetCodeNum entries, since the three checkers clear any
        // count that exceeds the target before this loop runs.
        for (int i = 0; i < currentInputNum; i++)
        {
            starGoList[i].SetActive(true);
        }
    }

    void allInputCheckMultiStateChange()
    {
        // Every pair whose password equals the input sends its state and calls Close. The input is
        // cleared afterwards whether or not any pair matched.
        if (currentInputNum == targetCodeNum)
        {
            foreach (var item in passwordStatePairList)
            {
                if (passwordInput == item.password)
                {
                    print(string.Format(" the value Input State is : {0}", item.stateString));

                    // 输入状态
                    GameObject.FindWithTag("LevelSateManager").GetComponent<LevelStateManager>().inputState(item.stateString);

                    CloseCallBack callBack = new CloseCallBack(() =>
                    {
                        // player is inherited from the base controller; the animation on triggerGo
                        // runs only after the close finishes.
                        player.userOpearteAnim(triggerGo, "operateTimeMachine", 1f);
                    });
                    Close(false, false, 0.1f, false, false, callBack);
                }
            }
            passwordInput = string.Empty;
            currentInputNum = 0;
        }
        else if (currentInputNum > targetCodeNum)
        {
            passwordInput = string.Empty;
            currentInputNum = 0;
        }
    }

    /// <summary>
    /// 每输入一个检查是否正确，错误则清零计数，开始下一次 直接输入到正确的为止
    /// </summary>
    void everyInputCheck()
    {
        // Example with 424: pressing 4 then 2 keeps a valid prefix, so nothing happens. Pressing 3
        // next gives 423, which differs at position 2 and clears the input.
        if (passwordInput.Length > currentPassword.Length)
        {
            currentInputNum = 0;
            passwordInput = string.Empty;
            return;
        }
        for (int i = 0; i < passwordInput.Length; i++)
        {
            if (passwordInput[i] != currentPassword[i])
            {
                currentInputNum = 0;
                passwordInput = string.Empty;
                return;
            }
        }

        //胜利则通知
        // The entry stays in place after a win, so isWin keeps the close from running again.
        if (passwordInput.Length == targetCodeNum && !isWin)
        {
            isWin = true;
            Destroy(suceessGo);
            Close(isDestroyAfterFinish, isShowItemAfterFinish, 1.0f, isFinishGame, false);
            Debug.Log("Open");
        }
    }


    /// <summary>
    /// 全部输入好了再检查是否正确
    /// </summary>
    void allInputCheck()
    {
        //选项输入完成
        if (currentInputNum == targetCodeNum)
        {
            // Only the main password wins. The achievement code is tried only when this fails,
            // when it is non-empty and when a trigger exists. Example: 404 with main code 424
            // fires the achievement, clears input and leaves isWin false.
            if (passwordInput == currentPassword)
            {
                //标志:正确完成
                isWin = true;
                if (isRegisterSomething)
                {
                    GameObject.FindWithTag("ControlFireManager").GetComponent<ControlFireManager>().registerFire(fireCategory);
                }
                Destroy(suceessGo);
                // 对于好多 level14 这种效果，直接关闭本身父节点
                changeGoListState();
                Close(isDestroyAfterFinish, isShowItemAfterFinish, 0.1f, isFinishGame, false);
                Debug.Log("Open");
            }
            else if (currentAchievePassword != string.Empty && uiachiTrigger != null && passwordInput == currentAchievePassword)
            {
                print("ready to trigger");
                uiachiTrigger.TriggerAchievement();
                passwordInput = string.Empty;
                currentInputNum = 0;
            }

            else //不正确则重新计数和重新输入
            {
                passwordInput = string.Empty;
                currentInputNum = 0;
            }
        }
        else if (currentInputNum > targetCodeNum)
        {
            passwordInput = string.Empty;
            currentInputNum = 0;
        }
    }

    /// <summary>
    /// 对应的按钮点击函数
    /// </summary>
    /// <param name="inputValue">Input value.</param>
    public void buttonClick(int inputValue)
    {
        print("button click");
        // Each press appends the text of inputValue but raises the count by one. The two stay in
        // step only for single-digit values from 0 to 9.
        passwordInput += inputValue.ToString();
        currentInputNum++;
        print(currentInputNum);
        print(string.Format(" the value password is : {0}", passwordInput));

        if (AudioManager.instance != null && hasAudio)
        {
            // A click sound needs an AudioManager instance and hasAudio; types other than MACHINE
            // and TYPE play no click.
            if (btnClickAudioType == BTN_CLICK_AUDIO_TYPE.MACHINE)
            {
                AudioManager.instance.uiBtnMachineAudio();
            }
            else if (btnClickAudioType == BTN_CLICK_AUDIO_TYPE.TYPE)
            {
                AudioManager.instance.uiBtnDigitalAudio();
            }
        }
        if (isGuitar)
        {
            // The guitar note plays for the pressed value even when hasAudio is off.
            AudioManager.instance.PlayGuitar(inputValue);
        }



    }
}
