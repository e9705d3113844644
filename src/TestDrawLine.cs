/*
 * Draws debug lines every frame: the three world axes, a red triangle from the origin through
 * mStart and mEnd, and nine yellow spokes to Slerp points between them.
 */
using UnityEngine;

public class TestDrawLine : MonoBehaviour
{

    private Vector3 mStart = new Vector3(-1, 1, 0);
    private Vector3 mEnd = new Vector3(1, 1, 0);

    void Start()
    {
        
    }

    void Update()
    {
        Debug.DrawLine(new Vector3(-100, 0, 0), new Vector3(100, 0, 0), Color.white);
        Debug.DrawLine(new Vector3(0, -100, 0), new Vector3(0, 100, 0), Color.white);
        Debug.DrawLine(new Vector3(0, 0, -100), new Vector3(0, 0, 100), Color.white);
        Debug.DrawLine(Vector3.zero, mStart, Color.red);
        Debug.DrawLine(Vector3.zero, mEnd, Color.red);
        Debug.DrawLine(mStart, mEnd, Color.red);

        for (int i = 1; i < 10; i++)
        {
            // Both ends have length √2, so the Slerp points at t = 0.1 to 0.9 lie on the arc of
            // radius √2.
            Vector3 currentVector3 = Vector3.Slerp(mStart, mEnd, 0.1f * i);
            Debug.DrawLine(Vector3.zero, currentVector3, Color.yellow);
        }
    }
}
