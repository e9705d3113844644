/*
 * Records unlocked achievements in PlayerPrefs and shows a popup the first time each one unlocks.
 * activeDirection flips a per-index flag from 0 to 1 and, if the index has an entry in
 * myAchievementList, spawns the popup. saveInfoToCheckActive keeps one string of '0'/'1' level
 * marks per counter type. It counts the marks and passes the count to a threshold method that
 * calls activeDirection. Lookups by achievement index go through getTargetAchievementStruct.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class AchievementController : MonoBehaviour {

    //ini the achivement list 
    [SerializeField]
    public List<AchievementStruct> myAchievementList;

	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void Update()
    {

    }
    
    //主要是寫出到檔案--這個可以先註解掉
    private void writeAchiInfo () {
        FileStream fs = new FileStream("achiDesc.txt" , FileMode.Create);
        StreamWriter sw = new StreamWriter (fs);
        for (int i = 0; i < myAchievementList.Count; i++) {
            sw.WriteLine (myAchievementList[i].description);
        }
        sw.Flush ();
        sw.Close ();
        fs.Close ();
    }

    //test the function valid or not 
    public AchievementStruct? getIndexAchi(int targetIndex)
    {
        return getTargetAchievementStruct(targetIndex);
    }

    //輸入指定的int,去啟動成就 
    public void activeDirection(int index)
    {
        //means not activte, active it 
        if (PlayerPrefs.GetInt(Config.AchievementPrefix() + index.ToString(), 0) == 0)
        {
            // The flag is set before the lookup, so the achievement stays unlocked even when no
            // entry matches and no popup appears. A later call for the same index finds 1 and
            // returns with no popup.
            PlayerPrefs.SetInt(Config.AchievementPrefix() + index.ToString(), 1);

            //now need to show achievement 
            AchievementStruct? tget = this.getTargetAchievementStruct(index);
            if (tget.HasValue)
            {
                newAchievementPopup(tget.Value);
            }
        }
        else
        {
            return;
        }
    }
    
    //輸入過關的關卡，記錄到字串中並且呼叫啟動成就
    public void saveInfoToCheckActive(ACHIEVE_MULTI_TYPE _type, int inputLevel)
    {
        string tmpPrefix = string.Empty;
        switch (_type)
        {
            case ACHIEVE_MULTI_TYPE.FAIL:
                tmpPrefix = Config.AchievementMultiFail();
                break;
            case ACHIEVE_MULTI_TYPE.CAT:
                tmpPrefix = Config.AchievementMultiCat();
                break;
            case ACHIEVE_MULTI_TYPE.JUMP_OFF_BUILDING:
                tmpPrefix = Config.AchievementMultiJump();
                break;
            default:
                break;
        }

        //create deault binary 
        string defaultHash = new string('0', 50);

        // Each character marks one level. With the 50-character default, inputLevel must be 0 to
        // 49 or the write below throws IndexOutOfRangeException. Marking a level that is already
        // '1' leaves the count unchanged.
        string input = PlayerPrefs.GetString(tmpPrefix,defaultHash);
        char[] inputArray = input.ToCharArray();
        inputArray[inputLevel] = '1';
        //count the levels marked with '1'
        List<char> hashList = new List<char>(inputArray);
        // Example: marks at levels 2, 5 and 9 give num 3, so a FAIL call reaches calcFailNum(3),
        // which unlocks 31.
        List <char> hashListTmp = hashList.FindAll(x => x == '1');
        int num = hashListTmp.Count;

        switch (_type)
        {
            case ACHIEVE_MULTI_TYPE.FAIL:
                calcFailNum(num);
                break;
            case ACHIEVE_MULTI_TYPE.CAT:
                calcTouchCatNum(num);
                break;
            case ACHIEVE_MULTI_TYPE.JUMP_OFF_BUILDING:
                calcJumpOffBuildingNum(num);
                break;
            default:
                break;

        }

        input = new string(inputArray);

        PlayerPrefs.SetString(tmpPrefix, input);
    }

    //認賠次數過關，除以3啟動成就
    public void calcFailNum (int inputNum) {
        // else-if activates only the highest tier reached: 9 or more unlocks 33, 6 to 8 unlocks
        // 32, 3 to 5 unlocks 31, and below 3 nothing happens.
        if (inputNum >= 9)
        {
            activeDirection(33);
        }
        else if (inputNum >= 6)
        {
            activeDirection(32);
        }
        else if (inputNum >= 3)
        {
            activeDirection(31);
        }
    }

    //殺貓次數過關，達到次數啟動成就
    public void calcTouchCatNum (int inputNum) {
        if (inputNum >= 8)
        {
            activeDirection(36);
        }
        else if (inputNum >= 6)
        {
            activeDirection(35);
        }
        else if (inputNum >= 3)
        {
            activeDirection(34);
        }
    }

    //跳樓次數過關
    public void calcJumpOffBuildingNum (int inputNum) {

    }

    public void newAchievementPopup(AchievementStruct inputAs)
    {
        GameObject popup = Instantiate(Resources.Load(Config.achievementPopup())) as GameObject;
        // false keeps the prefab's local layout under UICanvas instead of preserving its world
        // position.
        popup.transform.SetParent(GameObject.Find("UICanvas").transform,false);
        popup.GetComponent<AchievementPopupView>().Init(inputAs.name, inputAs.description, inputAs.showSprite);
    }

    public AchievementStruct? getTargetAchievementStruct(int inputIndex)
    {
        // Takes the first entry whose index field matches and returns null when none does.
        int index = myAchievementList.FindIndex(x => x.index == inputIndex);
        if (index != -1)
        {
            return myAchievementList[index];
        }
        else {
            return null;
        }
    }
}
