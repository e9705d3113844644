using UnityEngine;

public class VisitCasultTrigger : SuccessTrigger
{
    // Start is called before the first frame update

    void Start()
    {
        base.Start();
    }
    public override void addCounter()
    {
        print("father");
        currentCount++;
        // Equality, so the achievement fires once, when the count reaches exactly targetCount.
        if (currentCount == targetCount)
        {
            
            this.GetComponent<UIAchievementTrigger>().TriggerAchievement();
            
        }
    }
}
