/*
 * Plays triggerAudio through the shared AudioManager once, on the first 2D trigger entry while
 * that manager exists.
 */
using UnityEngine;

public class AudioTrigger : MonoBehaviour
{
	public AudioClip triggerAudio;
    public bool hasTrigger = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        print("on trigger ");
        // With no manager yet, hasTrigger stays false, so a later entry can still play the clip.
        if (AudioManager.instance != null && !hasTrigger){
            hasTrigger =true;
            AudioManager.instance.itemTouch(triggerAudio);
        }



    }
}
