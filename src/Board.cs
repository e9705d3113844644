using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's root in the Main scene: holds the level and ends it.
/// </summary>
public class Board : MonoBehaviour
{
    // names of the card and novel parts found in this level
    public List<string> hasFindNovel = new List<string>();

    void Start()
    {
        GameObject levelGo = Instantiate(LevelLoader.instance.levelPrefab);
        levelGo.transform.SetParent(transform, false);
    }

    public void StartFinish()
    {
        if (AudioManager.instance != null)
        {
            AudioManager.instance.successAudio();
        }
        int level = LevelLoader.instance.level;
        // The next level unlocks on the map; replaying an earlier level never lowers it.
        if (PlayerPrefs.GetInt(Config.currentPlayMaxLevel, 1) < level + 1)
        {
            PlayerPrefs.SetInt(Config.currentPlayMaxLevel, level + 1);
        }
        if (level == Config.MainFiveLevel)
        {
            PlayerPrefs.SetInt(Config.isFinishTwentyLevels, 1);
        }
        buildPopup(Config.VictroyPopup());
    }

    public void StartFailFinish()
    {
        if (AudioManager.instance != null)
        {
            AudioManager.instance.failAudio();
        }
        GameObject.FindWithTag("Achievement").GetComponent<AchievementController>().saveInfoToCheckActive(ACHIEVE_MULTI_TYPE.FAIL, LevelLoader.instance.level);
        buildPopup(Config.FailPopup());
    }

    public GameObject buildEnterMirrorPopup()
    {
        return buildPopup(Config.enterMirrorPopup());
    }

    private GameObject buildPopup(string path)
    {
        GameObject popup = Instantiate(Resources.Load(path)) as GameObject;
        popup.transform.SetParent(GameObject.Find("UICanvas").transform, false);
        return popup;
    }
}
