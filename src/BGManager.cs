using UnityEngine;

/// <summary>
/// Background music, kept across scenes. SettingControl mutes it through myAudio.mute and
/// records the choice in isMute.
/// </summary>
public class BGManager : MonoBehaviour
{
    public static BGManager instance = null;

    public AudioSource myAudio;

    public bool isMute;

    void Awake()
    {
        // The first BGManager stays across scene loads; a later copy destroys its own object.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        myAudio = GetComponent<AudioSource>();
    }

    void Start()
    {
        myAudio.loop = true;
        myAudio.Play();
    }
}
