using UnityEngine;

/// <summary>
/// Unlocks achievement achiIndex when TriggerAchievement is called.
/// </summary>
public class UIAchievementTrigger : MonoBehaviour
{
    public int achiIndex;

    public void TriggerAchievement()
    {
        GameObject.FindWithTag("Achievement").GetComponent<AchievementController>().activeDirection(achiIndex);
    }
}
