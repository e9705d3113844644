using UnityEngine;

public class LevelPopupFather : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Hides every child popup at startup, so none shows until something turns it on.
        int childCount = transform.childCount;

        for (int i = 0; i < childCount; i++) {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
