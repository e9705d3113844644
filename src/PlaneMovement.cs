/*
 * Moves a 2D character along x toward the last left-click, turning it to face the target and
 * switching the Animator's PlayerSpeed parameter. Update does everything each frame. A click sets
 * the target wp, and PlayerSpeed makes the animator start or stop walking. Position changes only
 * while the animator is in the walk state, so movement waits for the animation transition.
 * playerFreeze stops it all, and targets outside leftWall..rightWall are not walked to.
 */
using UnityEngine;

public class PlaneMovement : MonoBehaviour
{
    private Animator anim;
    public bool playerFreeze;

    public float speed = 100;
    /// <summary>
    /// Walk target; it starts at the spawn position, so the character stands still until the first
    /// click.
    /// </summary>
    private Vector3 wp;

    [Header("Player")]
    public float leftWall = -100;
    public float rightWall = 100;

    public bool isCanMove = true;

    public float playerSize = 1f;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        wp = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (playerFreeze == true)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 hitPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            wp = hitPoint;
            print(string.Format(" the value is hitPoint : {0}", hitPoint));
        }

        

        if (wp.x > transform.position.x)
        {
            // The sign of the x scale mirrors the sprite and playerSize keeps its size; a target
            // at exactly the current x counts as facing left.
            transform.localScale = new Vector3(playerSize, playerSize, 1);
        } else
        {
            transform.localScale = new Vector3(-playerSize, playerSize, 1);
        }

        // Only x moves, so only x is compared with the target.
        if (Mathf.Abs(transform.position.x - wp.x) > 0.1f)
        {
            anim.SetFloat("PlayerSpeed", speed);
        }
        else
        {
            anim.SetFloat("PlayerSpeed", 0);
        }
        print("move");
        if (wp.x < rightWall && wp.x > leftWall)
        {
            print(string.Format(" the value is position.x and wp.x : {0} {1}", transform.position.x, wp.x));
            float distance = Mathf.Abs(transform.position.x - wp.x);
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("walk"))
            {
                // Mathf.Lerp clamps t to 0..1, so whenever distance is below speed the x lands on
                // the target in one frame: speed 100 and distance 5 give t = 20, which is clamped
                // to 1.
                float tmpX = Mathf.Lerp(transform.position.x, wp.x, speed/distance);
                print(string.Format(" the value distance and speed is : {0} {1}", distance, speed));
                print(string.Format(" the value tmpX is : {0}", tmpX));
                transform.position = new Vector2(tmpX, transform.position.y);
            }
        }
        else
        {
            // The target is beyond a wall, so there is no walking; if the body is at or past a
            // wall it is set 0.2 inside it.
            transform.position = transform.position.x >= rightWall ? new Vector3(rightWall - 0.2f, transform.position.y, transform.position.z) : transform.position;
            transform.position = transform.position.x <= leftWall ? new Vector3(leftWall + 0.2f, transform.position.y, transform.position.z) : transform.position;
            anim.SetFloat("PlayerSpeed", 0);
        }
    }
}
