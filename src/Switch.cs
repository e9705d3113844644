using UnityEngine;

/// <summary>
/// Only holds switchTarget; it has no behaviour of its own.
/// </summary>
public class Switch : MonoBehaviour
{

    public GameObject switchTarget;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
