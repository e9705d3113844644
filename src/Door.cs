using UnityEngine;

/// <summary>
/// A door the player walks into: it opens with its sound and moves the player to the room that
/// doorType names. The mirror is a Door with Enter_Mirror.
/// </summary>
public class Door : MonoBehaviour
{
    public Door_Type doorType;
    public Enviroment env;

    void OnTriggerEnter2D(Collider2D other)
    {
        PlayerMovement player = other.GetComponent<PlayerMovement>();
        if (player != null){
            player.openDoor();
            if (AudioManager.instance != null){
                AudioManager.instance.OpenDoorAudio();
            }
            env.changeRoom(doorType);
        }
    }
}
