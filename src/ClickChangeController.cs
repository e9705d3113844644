/*
 * Handles a puzzle of clickable picture buttons whose current indices form a code. checkSuccess
 * can play a click sound, then does one of two things: it tests the button indices against every
 * password pair, or, in notice mode, joins the indices into a string and registers it with
 * wifeBodyControl. A matching pair closes the panel. After a one-second coroutine, it also
 * activates the pair's GameObject and calls Hit on its Item. isCanClick is held false during that
 * wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClickChangeController : BaseUIGameController
{
    /// <summary>
    /// Order matters: button i is compared with password entry i and supplies character i of the
    /// notice string.
    /// </summary>
    public List<OnlyShowOnePicManager> myCuteButtonList = new List<OnlyShowOnePicManager>();
    public List<PassWordGoPair> passwordGoPairList = new List<PassWordGoPair>();

    [Header("UI 的控制方式")]
    public TalkFatherType talkFatherType;

    [Header("吸血鬼那一关的特殊处理")]
    public WifeBodyControl wifeBodyControl; // 吸血鬼那一关 暂时为 --- 注册语句

    [Header("声音")]
    public bool hasSound = false;
    public BTN_CLICK_AUDIO_TYPE btnClickAudioType = BTN_CLICK_AUDIO_TYPE.TYPE;

    // 对于密码匹配类型 的不同配置
    public bool isDestroy;
    public bool isShow;

    // 控制当前重复点击的问题
    public bool isCanClick = true;
    public bool isHit = false; 


    private void OnEnable()
    {
        //显示自己后，隐藏背景
        base.OnEnable();
    }

    private void OnDisable()
    {
        base.OnDisable();
    }

    // Use this for initialization
    void Start()
    {
        base.Start(); // BaseUI的 Start()中已经获取到了player脚本，可以在子类去控制任务的开关
    }

    public void checkSuccess()
    {
        print("~~~ i am in check success " );

        if (hasSound)
        {
            // Sound needs both hasSound and an AudioManager instance; any click type other than
            // MACHINE plays the digital click.
            if (AudioManager.instance != null)
            {
                if (btnClickAudioType == BTN_CLICK_AUDIO_TYPE.MACHINE)
                {
                    AudioManager.instance.uiBtnMachineAudio();
                }
                else
                {
                    AudioManager.instance.uiBtnDigitalAudio();
                }
            }
        }

        // In checkSuccess mode every pair is checked, and each matching pair fires its own reward.
        if (talkFatherType == TalkFatherType.checkSuccess)
        {
            foreach (var item in passwordGoPairList)
            {
                everyCheckSuccess(item);
            }
        }
        //如果只是通知密码,而不进行其它限制,可以使用该分支,下面给出一个例子就好
        //只限于level17这种情况
        else if (talkFatherType == TalkFatherType.noticePassword)
        {
            string inputString = string.Empty;

            foreach (var item in myCuteButtonList)
            {
                // Example: three buttons at indices 1, 0 and 3 give the string 103, which is
                // registered as it stands.
                inputString += item.CurrentIndex.ToString();
            }
            print(string.Format(" the value ready to notice  is : {0}", inputString));
            //注册正确的语句
            wifeBodyControl.registerString(inputString);
        }

    }

    public void everyCheckSuccess(PassWordGoPair inputPair)
    {
        // A password shorter than myCuteButtonList ignores the extra buttons; a longer one would
        // index past the button list. An empty password matches at once.
        for (int i = 0; i < inputPair.password.Count; i++)
        {
            if (inputPair.password[i] != myCuteButtonList[i].CurrentIndex)
            {
                print(string.Format(" the value is : {0}", inputPair.password.Count));
                print(inputPair.password[i]);
                print(string.Format(" the value is : {0}", myCuteButtonList[i].CurrentIndex));
                print("not equal");
                return;
            }
        }

        print(string.Format(" the value hasWin is : {0}", inputPair.password));

        // The pair's position is looked up so the coroutine can read it back from
        // passwordGoPairList; a pair without a GameObject stops here without closing.
        int index = passwordGoPairList.IndexOf(inputPair);

        // 如果没有找到
        if (passwordGoPairList[index].go == null)
        {
            return;
        }

        StartCoroutine(triggerGetGo(index));
        //关闭 界面
        Close(isDestroy, isShow, 1, isHit, false);
    }

    IEnumerator triggerGetGo(int goIndex)
    {
        // Clicks are marked unavailable for the one-second wait and become available again after
        // the reward object is shown and hit.
        isCanClick = false;
        yield return new WaitForSeconds(1.0f);
        passwordGoPairList[goIndex].go.SetActive(true);

        passwordGoPairList[goIndex].go.GetComponent<Item>().Hit();
        isCanClick = true;
    }



}
