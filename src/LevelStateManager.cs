/*
 * Drives a flower-pot scene from two inputs: a named time passed to inputState, and the player's
 * progress held in userOperateFlowerState. inputState first shows the matching group of time
 * objects, then shows one flower object chosen from the pair of time and progress. changeStatu
 * advances progress one step and plays a sound, but does not redraw, so the pot only changes on
 * the next inputState call. Start builds the lists that inputState and both show helpers loop
 * over, so those calls need Start to have run first.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

using UnityEngine.UI;

/// <summary>
/// Progress steps in declared order; changeStatu moves one step by adding 1, so this order is the
/// order the player goes through.
/// </summary>
public enum UserOperateFlowerState
{
    Init,
    Water,
    Fertilizer,
    Cut,
    hasCut,
    NotRightTime // 时机不对
}

public class LevelStateManager : MonoBehaviour
{
    public UserOperateFlowerState userOperateFlowerState;
    // 当前时间点
    public TimeState timeState;

    [Header("Flower state ")]
    public GameObject emptyPotGo; // empty pot 空花盆
    
    public GameObject notRightTimePotGo;

    public GameObject justPutGo; // just put 播种后
    public GameObject justWaterGo; // just water 浇水后
    public GameObject justFertilizerGo; // 施肥后


    public GameObject waitForWaterGo; // 需要浇水
    public GameObject waitForFertilizerGo; // 需要施肥


    public GameObject hasNotWaterGo; // 还没浇水呢
    public GameObject hasNotFertilizeGo; // 还没施肥呢
    public GameObject finallyFlowerGo; // 可以剪的时候
    public GameObject hasCutFlowerGo; // 花已经剪了

    /// <summary>
    /// Every flower object, so activeOneGo can hide them all before showing one.
    /// </summary>
    List<GameObject> myFlowerGoList;


    [Header("不同时间段的东西")]
    public List<GameObject> seedTimeGoList;
    public List<GameObject> waterTimeGoList;
    public List<GameObject> fertilizerTimeGoList;
    public List<GameObject> cutTimeGoList;

    /// <summary>
    /// The four time groups, so activeOneTimeGo can hide every group at once.
    /// </summary>
    List<List<GameObject>> allTimeGoList;

    // 对应声音
    public AudioClip waterSound;
    public AudioClip cutSound;
    void Start()
    {
        myFlowerGoList = new List<GameObject> {
            emptyPotGo, 
            justPutGo, justWaterGo, justFertilizerGo,
            waitForWaterGo, waitForFertilizerGo,
            hasNotWaterGo, hasNotFertilizeGo,
            finallyFlowerGo, hasCutFlowerGo,
            notRightTimePotGo
        };

        allTimeGoList = new List<List<GameObject>> {
            seedTimeGoList,
            waterTimeGoList,
            fertilizerTimeGoList,
            cutTimeGoList
        };
    }



    // main function 外部调用的东西
    public void inputState(string inputTimestring) {
        print($" the value inputTimeString is : {inputTimestring}");
        // An unknown string leaves timeState and the visible time group as they were, yet the
        // flower object below is still chosen again from the old timeState.
        switch (inputTimestring)
        {
            // For example, with progress at Water, "waterTime" shows waitForWaterGo; after
            // changeStatu the next "waterTime" call shows justWaterGo.
            case "seedTime":
                timeState = TimeState.SeedTime;
                activeOneTimeGo(seedTimeGoList);
                break;
            case "waterTime":
                timeState = TimeState.WaterTime;
                activeOneTimeGo(waterTimeGoList);
                break;
            case "fertilizerTime":
                timeState = TimeState.FertilizerTime;
                activeOneTimeGo(fertilizerTimeGoList);
                break;
            case "cutTime":
                timeState = TimeState.CutTime;
                activeOneTimeGo(cutTimeGoList);
                break;
            default: break;
        }

        // 需要在最外面先判定下 时间几种不同的关系 比如是播种的时候 

        if (timeState == TimeState.SeedTime) { // 播种的时机
            // In seed time, every progress step past Init shows the seeded pot.
            if (userOperateFlowerState == UserOperateFlowerState.Init) {
                activeOneGo(emptyPotGo);
            } else { // 播种之后的 全是justPutGo
                activeOneGo(justPutGo);
            }
        } else if (timeState == TimeState.WaterTime) { // 浇水的时机
            if (userOperateFlowerState == UserOperateFlowerState.Init) {
                activeOneGo(notRightTimePotGo);
            } 
            else if (userOperateFlowerState == UserOperateFlowerState.Water) {
                activeOneGo(waitForWaterGo);
            } 
            else { // justWater 
                // Reached for Fertilizer, Cut, hasCut and NotRightTime, so any step past watering
                // shows the watered pot.
                activeOneGo(justWaterGo);
            }
        } else if (timeState == TimeState.FertilizerTime) {
            if (userOperateFlowerState == UserOperateFlowerState.Init) {
                activeOneGo(notRightTimePotGo);
            } 
            else if (userOperateFlowerState == UserOperateFlowerState.Water) {
                // Still at Water in fertilizer time means watering has not been done.
                activeOneGo(hasNotWaterGo);
            }
            else if (userOperateFlowerState == UserOperateFlowerState.Fertilizer) {
                activeOneGo(waitForFertilizerGo);
            } else {
                // Any step past Fertilizer shows the fertilized pot.
                activeOneGo(justFertilizerGo);
            }
        } else if (timeState == TimeState.CutTime) {
            if (userOperateFlowerState == UserOperateFlowerState.Init) {
                activeOneGo(notRightTimePotGo);
            } 
            else if (userOperateFlowerState == UserOperateFlowerState.Water) {
                activeOneGo(hasNotWaterGo);
            }
            else if (userOperateFlowerState == UserOperateFlowerState.Fertilizer) {
                activeOneGo(hasNotFertilizeGo);
            }
            else if (userOperateFlowerState == UserOperateFlowerState.Cut) {
                activeOneGo(finallyFlowerGo);
            } else if (userOperateFlowerState == UserOperateFlowerState.hasCut) { // 就是剪过了 hasCut
                activeOneGo(hasCutFlowerGo);
            }
        }
    } // main function in the script

    public void activeOneTimeGo(List<GameObject> inputGoList) { // 关闭所有时间关系 然后再开一个时间点
        // Hides the objects of all four groups first, so only the passed list stays visible.
        foreach(List<GameObject> timeGo in allTimeGoList) {
            if (timeGo.Count > 0) {
                foreach(GameObject go in timeGo) {
                    go.SetActive(false);
                }
            }
        }
         
        foreach(GameObject go in inputGoList) {
            go.SetActive(true);
        }
    }
    // 基本的函数
    // 经常需要调用的激发函数
    public void activeOneGo(GameObject targetGo) { // 关掉所有的花状态，激发一个target的图片
        foreach (GameObject flower in myFlowerGoList) {
            flower.SetActive(false);
        }

        // targetGo is shown even if it is not in myFlowerGoList.
        targetGo.SetActive(true);
    }

    public void changeStatu() {
        // Moves one enum step: Water + 1 = Fertilizer plays waterSound, since reaching Fertilizer
        // means watering just finished, and Cut + 1 = hasCut plays cutSound.
        this.userOperateFlowerState += 1;
        if (AudioManager.instance != null) {
            if (userOperateFlowerState == UserOperateFlowerState.Fertilizer) {
                AudioManager.instance.itemTouch(waterSound);
            } else if (userOperateFlowerState == UserOperateFlowerState.hasCut) {
                AudioManager.instance.itemTouch(cutSound);
            }
        }

    }
}
