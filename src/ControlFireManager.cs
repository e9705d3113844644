/*
 * Shows the matching fire object for each registered fire category and counts the registrations,
 * and when the count reaches three it flips the active state of every object in the final list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControlFireManager : MonoBehaviour
{
    [SerializeField]
    public GameObject redFireGo;
    [SerializeField]
    public GameObject blueFireGo;
    [SerializeField]
    public GameObject yellowFireGo;

    public int fireNum;

    public List<GameObject> finallyGoList;  //所有最后的界面object

    void Start()
    {

    }
    /// <summary>
    /// 注册火焰
    /// </summary>
    public void registerFire(FireCategory inputFire)
    {
        // Any other category value skips this switch and leaves the count unchanged.
        switch (inputFire)
        {
            case FireCategory.BLUE:
                blueFireGo.SetActive(true);
                fireNum += 1;
                break;
            case FireCategory.RED:
                redFireGo.SetActive(true);
                fireNum += 1;
                break;
            case FireCategory.YELLOW:
                yellowFireGo.SetActive(true);
                fireNum += 1;
                break;

        }

        // The count tracks calls, not distinct colours, so registering BLUE three times also
        // triggers this; the equality check means only the third registration does.
        if (fireNum == 3)
        {
            foreach (GameObject finallyUI in finallyGoList)
            {
                // Each object is inverted on its own, so one already active becomes hidden.
                finallyUI.SetActive(finallyUI.activeSelf == false);
            }
        }
    }
}
