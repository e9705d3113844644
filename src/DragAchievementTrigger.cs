using UnityEngine;

/// <summary>
/// Unlocks achievement achiIndex when the item named itemName is dropped on this object's
/// DragTarget.
/// </summary>
public class DragAchievementTrigger : MonoBehaviour
{
    public string itemName;
    public int achiIndex;

    public void triggerAchievement(string inputName)
    {
        if (inputName == itemName)
        {
            GameObject.FindWithTag("Achievement").GetComponent<AchievementController>().activeDirection(achiIndex);
        }
    }
}
