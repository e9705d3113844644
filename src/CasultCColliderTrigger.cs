/*
 * Counts 2D trigger exits and, on every third exit, calls addCounter on the parent
 * VisitCasultTrigger and then destroys this object.
 */
using UnityEngine;
 
public class CasultCColliderTrigger : MonoBehaviour
{
    public int index;
    public VisitCasultTrigger fatherTrigger;
    private void Start()
    {
        fatherTrigger = GetComponentInParent<VisitCasultTrigger>();
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        print("on trigger");
        index++;
        if (index == 3)
        {

            
            fatherTrigger.addCounter();
            index = 0;
            Destroy(this.gameObject);
        }
    }
}
