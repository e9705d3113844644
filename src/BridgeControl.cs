using UnityEngine;

/// <summary>
/// Holds no state and does nothing per frame; attaching it has no effect.
/// </summary>
public class BridgeControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
