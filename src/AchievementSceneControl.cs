/*
 * Fills the achievement screen's slots. Unlocked achievements come first with their sprite and
 * description. Locked ones follow with a default sprite and no description. Only indices listed in
 * couldUseAchiIndexList are shown, and the home button returns to the Home scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AchievementSceneControl : MonoBehaviour {

    //making by unity directlly 
    public List<int> couldUseAchiIndexList;

    //signaleAchi 
    public List<SignelAchiControl> mySignalAchiCtrlList;

    public AchievementController myAchiCtrl;

    //home button 
    public Button homeButton;

    //have unlock 
    public int hasUnLockTimer;

    //default sprite for locked achievement 
    public Sprite defaultSprite;

    // Use this for initialization
    void Start () {

        //add HomeButton 
        homeButton.onClick.AddListener(homeBtnClick);

        //init the locked achievement indexList
        List<int> tmpIndexList = new List<int>();

        //replace achievement 7 with 37
        int indexOf7 = couldUseAchiIndexList.IndexOf(7);
        // IndexOf returns -1 when 7 is absent, and this assignment would then throw
        // ArgumentOutOfRangeException, so the list must contain 7.
        couldUseAchiIndexList[indexOf7] = 37;
        //search could use Index List
        foreach (int index in couldUseAchiIndexList)
        {
            if (PlayerPrefs.GetInt(Config.AchievementPrefix() + index.ToString(),0) == 1)
            {
                //add AchievementStructInfo to signal
                AchievementStruct? tas = myAchiCtrl.getIndexAchi(index);
                if (tas.HasValue)
                {
                    AchievementStruct as1 = tas.Value;
                    // hasUnLockTimer is the next free slot. Unlocked entries fill slots first,
                    // then the locked ones from tmpIndexList, so mySignalAchiCtrlList needs one
                    // slot per index that has a list entry.
                    mySignalAchiCtrlList[hasUnLockTimer].Init(as1.showSprite, as1.name, as1.description);
                    //cnt++
                    hasUnLockTimer++;
                }
            }
            else
            {
                tmpIndexList.Add(index);
            } 
        }

        foreach (int index in tmpIndexList)
        {
            AchievementStruct ? tmp = myAchiCtrl.getIndexAchi(index);
            if (tmp.HasValue)
            {
                AchievementStruct as1 = tmp.Value;
                // Locked entries keep their name but show defaultSprite and an empty description.
                mySignalAchiCtrlList[hasUnLockTimer].Init(defaultSprite,as1.name, string.Empty);
                //cnt++
                hasUnLockTimer++;
            }
        }
	}

    public void homeBtnClick () {
        SceneManager.LoadScene("Home");
        if (AudioManager.instance != null)
        {
            AudioManager.instance.menuBtnClickAudio();
        }
    }
}
