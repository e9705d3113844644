/*
 * Counter variant that toggles each object in readyChangeGoList on reaching targetCount without
 * starting the finish, and triggers an achievement at a count of exactly 3.
 */
using System.Collections.Generic;
using UnityEngine;

public class SuccessTriggerShowDeadWife : SuccessTrigger
{
    public List<GameObject> readyChangeGoList;
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
    }

    public override void addCounter()
    {
        print("father");
        currentCount++;
        if (currentCount == targetCount)
        {
            foreach(GameObject go in readyChangeGoList)
            {
                go.SetActive(!go.activeSelf);
            }
        }

        if (currentCount == 3)
        {
            GetComponent<UIAchievementTrigger>().TriggerAchievement();
        }
    }
}
