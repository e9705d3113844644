/*
 * Counts completed steps toward a level's success. Each addCounter adds one. On reaching exactly
 * targetCount it toggles every object in readyChangeGoFatherList and, 1 s later, calls StartFinish
 * on the Board of the Board-tagged object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SuccessTrigger : MonoBehaviour
{
    public Board myBoard;

    [Header("目标count")]
    public int targetCount = 2;

    public int currentCount;

    public List<GameObject> readyChangeGoFatherList;

    public void Start()
    {
        myBoard = GameObject.FindWithTag("Board").GetComponent<Board>();
    }

    public virtual void addCounter()
    {
        print("children");
        currentCount++;
        // The equality test fires this only once; later calls go past targetCount and do nothing.
        if (currentCount == targetCount)
        {
            print("counter is ok, trigger success");
            triggerSuccess();
            foreach (GameObject go in readyChangeGoFatherList)
            {
                go.SetActive(!go.activeSelf);
            }
        }
    }

    public void checkLevelSixPrinceAchi()
    {
        print("i am in check level six prince achi");

        // The achievement fires only if no step has been counted yet; this needs a
        // UIAchievementTrigger on the same object.
        if (currentCount == 0)
        {
            GetComponent<UIAchievementTrigger>().TriggerAchievement();
        }
    }

    public void triggerSuccess()
    {
        StartCoroutine(waitMoment());
    }

    IEnumerator waitMoment()
    {
        yield return new WaitForSeconds(1);
        myBoard.StartFinish();
    }
}
