/*
 * Holds shared constants: a test flag, the Android build category, analytics keys, and the level
 * numbers that identify each story. It also keeps string constants for maximum-level and
 * memory-fragment flags, plus the after-completion values, which are 1000 plus the level (1020 for
 * 20, 1021 for 21). Static methods return fixed popup, level and achievement path or name strings.
 * Nothing here reads or writes state; every method returns a literal.
 */
using UnityEngine;

/// <summary>
/// 存放常量
/// </summary>
public class Config : MonoBehaviour
{
    /// <summary>
    /// 是否是测试模式
    /// </summary>
    public const bool isTestModel = false;

    /// <summary>
    /// 当前玩到的最多的关
    /// </summary>
    public const string currentPlayMaxLevel = "maxLevel";

    /// <summary>
    /// 是普通 Android 版本还是 Taptap 版本
    /// </summary>
    public const ANDROID_VERSION_CATEGORY androidVersion = ANDROID_VERSION_CATEGORY.TAPTAP;

    /// <summary>
    /// 友盟统计 九游的 ID = NORMAL
    /// </summary>
    public const string jiuYouUmengID = "UMENG_APP_KEY_PLACEHOLDER";
    /// <summary>
    /// 友盟统计 Apple 的 ID =  谷歌版本商店 TapTap Android Amazon
    /// </summary>
    public const string appleUmengID = "UMENG_APP_KEY_PLACEHOLDER";

    /// <summary>
    /// 主线的第一章
    /// </summary>
    public const int MainOneLevel = 4;
    /// <summary>
    /// 关于水的故事
    /// </summary>
    public const int WaterLevel = 5;
    /// <summary>
    /// Level numbers run from 4 to 21 with each value used once, but they are not declared in
    /// numeric order; e.g. WifiLevel is 18 and sits between 14 and 16.
    /// </summary>
    public const int CookingLevel = 6;
    public const int WatchingMovieLevel = 7;

    public const int GuitarLevel = 8;
    public const int WriteNovelLevel = 9;
    public const int WuxiaLevel = 10;
    public const int MainTwoLevel = 11;
    public const int SixPrinceLevel = 12; // dauPopCardGame
    public const int MainThreeLevel = 13;

    public const int LoversDayLevel = 14;
    public const int WifiLevel = 18;

    public const int HorrleStoryLevel = 16;
    public const int ImpossibleLevel = 19;
    public const int MainFiveLevel = 20;

    public const int SleepBeautyLevel = 17;
    /// <summary>
    /// CardManager compares LevelLoader's current level with this value to start the car after its
    /// shelf puzzle closes.
    /// </summary>
    public const int WhenYouAreOld = 15;
    public const int HiddenLevel = 21;

    /// <summary>
    /// 20 关以后 ，即通关之后的处理方式
    /// </summary>
    public const int afterLevel20 = 1020;
    /// <summary>
    /// 21 关以后 ，即通关之后的处理方式
    /// </summary>
    public const int afterLevel21 = 1021;

    /// <summary>
    /// 用以判断是否完成 20 关，以决定记忆碎片的获得方式
    /// </summary>
    public const string isFinishTwentyLevels = "is_Finish_Twenty_Levels";

    /// <summary>
    /// 判断是否收集了 第一块记忆碎片
    /// </summary>
    public const string isCollectMemory1 = "is_Collect_Memory_1";
    /// <summary>
    /// 判断是否收集了 第2块记忆碎片
    /// </summary>
    public const string isCollectMemory2 = "is_Collect_Memory_2";
    /// <summary>
    /// 判断是否收集了 第3块记忆碎片
    /// </summary>
    public const string isCollectMemory3 = "is_Collect_Memory_3";


    #region Popup

    /// <summary>
    /// Popup getters return paths under the popup folder, or under popup/chooses for the choice
    /// screens. getItemPopupName returns only the final name, without the folder.
    /// </summary>
    public static string GetItemPopup()
    {
        return "popup/GetItemPopup";
    }
    public static string getItemPopupName()
    {
        return "GetItemPopup";
    }
    public static string VictroyPopup()
    {
        return "popup/VictoryPopup";
    }
    public static string FailPopup()
    {

        return "popup/FailPopup";
    }
    public static string cardPopup()
    {
        return "popup/cardPopup";
    }

    public static string moivePopupLockedRoom()
    {
        return "popup/cardPopupLockedRoom";
    }

    public static string moivePopupMurder()
    {
        return "popup/cardPopupMurder";
    }

    public static string chooseLevel5()
    {
        return "popup/chooses/chooseLevel5";
    }

    public static string showChoose()
    {
        return "popup/chooses/showChoose";
    }

    public static string showChoose2()
    {
        return "popup/chooses/showChoose2";
    }

    public static string showChoose3()
    {
        return "popup/chooses/showChoose3";
    }

    public static string talkPopup()
    {
        return "popup/talkPopup";
    }

    public static string achievementPopup()
    {
        return "popup/AchievementPopup";
    }

    public static string calcTimerPopup()
    {
        return "popup/CalcTimerPopup";
    }

    public static string enterMirrorPopup()
    {
        return "popup/enterMirrorPopup";
    }

    #endregion

    #region LevelGo


    /// <summary>
    /// girl returns a path under people and LevelGo a path under levels; both are fixed strings.
    /// </summary>
    public static string girl()
    {
        return "people/wife";
    }

    public static string LevelGo()
    {
        return "levels/Level";
    }

    #endregion

    #region Achievement

    /// <summary>
    /// AchievementPrefix is a bare prefix string; the three Multi getters return separate full
    /// names that do not include it.
    /// </summary>
    public static string AchievementPrefix()
    {
        return "Achievement_";
    }

    public static string AchievementMultiFail()
    {
        return "Fail_Multi_Achi";
    }

    public static string AchievementMultiCat()
    {
        return "Cat_Multi_Achi";
    }

    public static string AchievementMultiJump()
    {
        return "Jump_Multi_Achi";
    }

    #endregion
}
