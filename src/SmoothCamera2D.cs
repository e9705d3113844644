/*
 * Makes the camera follow the player's x in LateUpdate, after the frame's movement, and holds
 * still while the player is outside leftRestriction..rightRestrication. moveToSky freezes
 * following and steps toward a fixed x. While frozen, Update watches for the player turning back
 * and calls moveToNormal. LateUpdate then slides back to the player and unfreezes. Mirrored levels
 * negate the bounds and reverse which facing counts as turning back.
 */
using UnityEngine;

public class SmoothCamera2D : MonoBehaviour
{
    public GameObject player;     //Public variable to store a reference to the player game object

    private Vector3 offset;         //Private variable to store the offset distance between the player and camera
    public bool isFreezeCamera;
    public bool readyToCancelCamera;

    public bool isInMirror;

    [Header("Camera Restriction")]
    public float leftRestriction = -15;
    public float rightRestrication = 15;

    // Start is called before the first frame update
    void Start()
    {
        //Calculate and store the offset value by getting the distance between the player's position and camera's position.
        offset = transform.position - player.transform.position;

    }

    // LateUpdate is called after Update each frame
    void LateUpdate()
    {
        if (readyToCancelCamera)
        {
            // Closes 20% of the gap each frame: a gap of 10 drops below 0.5 after 14 frames, and
            // then following resumes.
            float tmpX = Mathf.Lerp(transform.position.x, player.transform.position.x, 0.2f);
            transform.position = new Vector3(tmpX, 0, transform.position.z);

            if (Mathf.Abs(transform.position.x - player.transform.position.x) < 0.5f)
            {
                readyToCancelCamera = false;
                isFreezeCamera = false;
            }
        }

        if (isFreezeCamera) { return; }

        float tmpPosition = player.transform.position.x;

        // Beyond the bounds the camera stays where it was rather than being clamped; MoveToPlayer
        // is what clamps.
        if (tmpPosition > rightRestrication || tmpPosition < leftRestriction) { return; }

        transform.position = new Vector3(player.transform.position.x, transform.position.y, transform.position.z);
    }

    private void Update()
    {
        if (isFreezeCamera)
        {
            // Facing left (x scale -1), or right in a mirrored level, counts as turning back.
            if ((player.transform.localScale.x == -1 && !isInMirror) || (isInMirror && player.transform.localScale.x == 1))
            {
                print("user ready to level balcony");
                moveToNormal();
            }
        }
    }

    public void MoveToPlayer()
    {
        float tmpX = player.transform.position.x < leftRestriction ? leftRestriction : player.transform.position.x;
        tmpX = tmpX > rightRestrication ? rightRestrication : tmpX;

        transform.position = new Vector3(tmpX, transform.position.y, transform.position.z);
    }

    /// <summary>
    /// Mirroring negates and swaps the bounds, and the camera's y is set to the level's camera_y.
    /// </summary>
    public void setUpRestrication(EnvSetup env, bool isMirror = false)
    {
        print("~~~ in setup camera restication");
        leftRestriction = env.camera_left;
        rightRestrication = env.camera_right;

        if (isMirror)
        {
            leftRestriction = -env.camera_right;
            rightRestrication = -env.camera_left;
        }
        transform.position = new Vector3(transform.position.x, env.camera_y, transform.position.z);
        isInMirror = isMirror;
    }

    public void moveToSky()
    {
        print("move TO SKYYYYYYY");
        // Returns while the player faces back; each call moves only 10% of the way to the fixed x,
        // so from 20 toward 29.4 it reaches 20.94.
        if ((player.transform.localScale.x == -1 && !isInMirror) || (player.transform.localScale.x == 1 && isInMirror))
        {
            print("face to inner ");
            return;
        }
        isFreezeCamera = true;
        float tmpCameraX = isInMirror ? -28.8f : 29.4f;
        float tmpCameraNewX = Mathf.Lerp(transform.position.x, tmpCameraX, 0.1f);
        print(tmpCameraNewX);
        transform.position = new Vector3(tmpCameraNewX, 0, transform.position.z);
    }

    public void moveToNormal()
    {
        readyToCancelCamera = true;
    }

    public void moveToInner()
    {
       
    }
}
