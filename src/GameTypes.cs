/*
 * Declares enums and small serializable data structs, with no behaviour of their own. Every enum
 * member has an explicit integer, and Unity stores enum fields in scenes and prefabs as that
 * integer. Renumbering or reusing a value therefore changes what already saved objects mean, while
 * moving a line without changing its number does not. The structs marked serializable can be
 * edited in the Unity inspector when they are held as component fields or list elements.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum ACHIEVE_MULTI_TYPE
{
    FAIL = 0,
    CAT = 1,
    JUMP_OFF_BUILDING = 2,
}

/// <summary>
/// Marked serializable so Unity saves its public fields and shows them in the inspector when the
/// struct is a component field or list element; the Sprite is stored as an asset reference.
/// </summary>
[System.Serializable]
public struct AchievementStruct
{
    public int index;
    public string name;
    public string description;
    public Sprite showSprite;
}

public enum ANDROID_VERSION_CATEGORY
{
    TAPTAP = 0,
    EXHIBITION = 1,
    NORMAL = 2,
    JIUYOU = 3,
}

public enum BTN_CLICK_AUDIO_TYPE
{
    TYPE = 0,
    MACHINE = 1,
}

/// <summary>
/// NONE is 0, so a ChessType field or array element that was never assigned reads as NONE.
/// </summary>
public enum ChessType
{
    NONE = 0,
    BLUE = 1,
    GREEN = 2,
}

[System.Serializable]
public struct ChooseToAchieveMentStruct
{
    public int achiIndex;
    public Button achiButoon;
}

/// <summary>
/// Values follow declaration order, not the level numbers in the names: LEVEL_123 is 8 and
/// LEVEL_11_2, declared after it, is 9.
/// </summary>
public enum CS_AUDIO_TYPE
{
    LEVEL_6 = 0,
    LEVEL_9 = 1,
    LEVEL_10_1 = 2,
    LEVEL_10_2 = 3,
    LEVEL_11_1 = 4,
    LEVEL_12_1 = 5,
    LEVEL_12_2 = 6,
    LEVEL_18_1 = 7,
    LEVEL_123 = 8,
    LEVEL_11_2 = 9,
    LEVEL_16_1 = 10,
    LEVEL_16_2 = 11,
}

public enum Door_Type
{
    Living_Enter_Kitchen = 0,
    Kitchen_Enter_Living = 1,
    Living_Enter_Corridor = 2,
    Corridor_Enter_Living = 3,
    Corridor_Enter_BathRoom = 4,
    BathRoom_Enter_Corridor = 5,
    Corridor_Enter_SleepRoom = 6,
    SleepRoom_Enter_Corridor = 7,
    Enter_Mirror = 8,
}

public enum Drag_Type
{
    None = 0,
    DeadGirl = 1,
    GetItem = 2,
    TriggleFail = 3,
    CounterToGet = 4,
    ShowChooseToSuccess = 5,
    ShowChooseToGet = 6,
    CounterToWin = 7,
    ActiveOtherGo = 8,
    AnimationAndChangeSprite = 9,
    LevelCubeAnimation = 10,
    LevelChickenAnimation = 11,
    LevelCookMachineAnim = 12,
    LevelEvilSpriteAnim = 13,
    TriggerSuccessCount = 14,
    ItemRunAnim = 15,
    NovelPart = 16,
    DefaultUse = 17,
}

public enum DragonLevelStaffCategory
{
    Shield = 0,
    Dead = 1,
    Sword = 2,
}

public enum ENV_Operation_TYPE
{
    NONE = 0,
    REFRIGERATOR = 1,
}

[System.Serializable]
public struct EnvSetup
{
    public float player_left_wall;
    public float player_right_wall;
    public float player_up_position;
    public float player_down_position;
    public float camera_left;
    public float camera_right;
    public float camera_y;
}

public enum Env_Current
{
    Living_Room = 0,
    Kitchen_Room = 1,
    Corridor_Room = 2,
    Bath_Room = 3,
    Sleep_Room = 4,
}

public enum FireCategory
{
    RED = 0,
    BLUE = 1,
    YELLOW = 2,
}

public enum HIDDEN_INDEX
{
    LEVEL_4_MEMORY = 0,
    LEVEL_11_MEMORY = 1,
    LEVEL_13_MEMORY = 2,
}

public enum HiddenInfoCategory
{
    NONE = 0,
    COLLECT_MEMORY_1 = 1,
    COLLECT_MEMORY_2 = 2,
    COLLECT_MEMORY_3 = 3,
}

/// <summary>
/// None is 10 rather than 0, so a field that was never assigned holds GetItem, the 0 member.
/// </summary>
public enum Item_type
{
    GetItem = 0,
    CollectItem = 1,
    DeadGirl = 2,
    AnimationAndChangeSprite = 3,
    NovelOpen = 4,
    NovelPart = 5,
    AnimationAndGetItem = 6,
    Switch = 7,
    ShowNextGo = 8,
    RunDotweenAnimation = 9,
    None = 10,
    GetItemAndWearCrown = 11,
    Animation = 12,
    ShowChooseToSuccess = 13,
    AchievementTrigger = 14,
}

public enum LANGUAGE_CATEGORY
{
    CHINESE = 0,
    JAPANESE = 1,
}

public enum LineCategory
{
    Normal = 0,
    ChangeSpeedAndRange = 1,
}

public enum MovieCategory
{
    DeadWife = 0,
    LockedRoom = 1,
    Murder = 2,
}

public enum Not_Allow_Operate_Type
{
    None = 0,
    Animation = 1,
    RecatToPlayer = 2,
    Talk = 3,
}

public enum OnlyShowOneType
{
    PIC = 0,
    TEXT = 1,
}

public enum PassWordCheckType
{
    InputAllCheck = 0,
    EveryInputCheck = 1,
    InputAllCheckMultiState = 2,
}

[System.Serializable]
public struct PassWordGoPair
{
    /// <summary>
    /// Copying this struct copies the list reference, so both copies share and change one list.
    /// </summary>
    public List<int> password;
    public GameObject go;
}

[System.Serializable]
public struct PasswordStatePair
{
    public string password;
    public string stateString;
}

public enum RANGE_GAME_TYPE
{
    CARD_STORY_GAME = 0,
    SHELF_GAME = 1,
    PHOTO_GAME = 2,
}

public enum TalkFatherType
{
    checkSuccess = 0,
    noticePassword = 1,
}

public enum TalkState
{
    Start = 0,
    Talk = 1,
    AfterTalk = 2,
    ReadyFinish = 3,
    Finish = 4,
}

[System.Serializable]
public struct TalkStruct
{
    public int levelIndex;
    /// <summary>
    /// As with the password list, copies of a TalkStruct share the same talkContent list.
    /// </summary>
    public List<string> talkContent;
    public float Counter;
}

public enum TimeState
{
    SeedTime = 0,
    WaterTime = 1,
    FertilizerTime = 2,
    CutTime = 3,
}

/// <summary>
/// NONE is 3, so the default value of an unassigned field is CATCH.
/// </summary>
public enum TriggerPlayerOperateCategory
{
    CATCH = 0,
    PICK_UP = 1,
    LOOK_UP = 2,
    NONE = 3,
}

public enum Wrong_Operate_Type
{
    None = 0,
    Get_Item_Popup = 1,
}
