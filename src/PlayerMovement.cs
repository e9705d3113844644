/*
 * Drives the player in a 2D side view. A left-click sets a walk target, and a click on a collider
 * also marks that object to be used on arrival. Update walks toward the target with
 * transform.Translate, but only while the animator is in a walking state, and keeps the body
 * between leftWall and rightWall. On reaching an item it plays a pick animation chosen by
 * category, then calls Hit on the object's Item and EnvOperation components. Other scripts use the
 * public methods to freeze the player, play scripted walks and animations, and set the level's
 * bounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PlayerMovement : MonoBehaviour
{
    public Animator anim;
    public bool playerFreeze;

    public GameObject playerGo;

    [Header("Player")]
    public float leftWall = -30;
    public float rightWall = 30;

    public bool isInMirror;
    public float speed = 10f;
    /// <summary>
    /// Current walk target; setting it to the body's own position is how the class stops a walk.
    /// </summary>
    private Vector3 tmpHitPoint;

    public Light userLight;

    /// <summary>
    /// Vertical band for the click target: its y is first raised to player_down_position, then
    /// capped at player_up_position.
    /// </summary>
    public float player_up_position = -2f;
    public float player_down_position = -3.5f;

    public bool isCanMove = true;

    [Header("新版本的移动")]
    public GameObject moveToGo;
    /// <summary>
    /// Item state: isMoveToItem while walking to a clicked collider, isArriveItem once within reach
    /// (walking is skipped), and isOperateItem while the use animation runs (Update ignores input).
    /// </summary>
    public bool isMoveToItem;
    public bool isArriveItem;
    public bool isOperateItem;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        tmpHitPoint = transform.position;
    }

    IEnumerator StartWait()
    {
        yield return new WaitForSeconds(3);
    }

    // Update is called once per frame
    void Update()
    {
        if (playerFreeze == true)
        {
            return;
        }

        // Input is ignored until HitItem ends the current item use.
        if (isOperateItem) { return;  }

        if (Input.GetMouseButtonDown(0))
        {
            isMoveToItem = false;

            // prevent use click side sign
            if (Input.mousePosition.x * 100 / Camera.main.pixelWidth > 87f) { return; }


            Vector3 hitPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            float distanceHit = Mathf.Abs(transform.position.x - hitPoint.x);
            // A collider at the clicked point becomes the item to use on arrival; clicking empty
            // ground clears any earlier item.
            Collider2D touchedItem = Physics2D.OverlapPoint(new Vector2(hitPoint.x, hitPoint.y));
            if (touchedItem != null)
            {
                print(touchedItem.name);
                moveToGo = touchedItem.gameObject;
                isMoveToItem = true;
            }
            else
            {
                moveToGo = null;
                isMoveToItem = false;
            }
            moveToTarget(hitPoint);
        }

        // checkArriveItem reads moveToGo, which the click sets to a non-null object whenever it
        // sets isMoveToItem.
        if (isMoveToItem && checkArriveItem())
        {
            operateItem();
            isMoveToItem = false;
            return;
        }

        if (!isArriveItem)
        {
            reallyMove();
        }
                
    }

    /// <summary>
    /// Reach is measured on x only: within 2.5 units it marks arrival and moves the target to the
    /// current position, so the walk stops.
    /// </summary>
    public bool checkArriveItem()
    {
        if (Mathf.Abs(moveToGo.transform.position.x - transform.position.x) < 2.5f)
        {
            isArriveItem = true;
            setUpPlayer();
            return true;
        }
        return false;
    }
    public void reallyMove()
    {
        int tmpDir = getDirection();
        if (Vector2.Distance(transform.position, tmpHitPoint) > 0.3f)
        {
            anim.SetBool("isWalk", true);
        } else
        {
            anim.SetBool("isWalk", false);
        }

        // getDirection is ±1, so this tests one unit ahead: with rightWall 30 and x 29.5 moving
        // right, 30.5 fails, and the else branch stops the walk without moving the body.
        if ((transform.position.x + tmpDir < rightWall) && (transform.position.x + tmpDir > leftWall))
        {
            float distance = Vector2.Distance(transform.position, tmpHitPoint);
            // Translation waits until the animator has entered one of the three walking states, so
            // the move follows the isWalk transition rather than the click.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("walk") || anim.GetCurrentAnimatorStateInfo(0).IsName("walkWithCrown") || anim.GetCurrentAnimatorStateInfo(0).IsName("babyCrawl"))
            {
                Vector3 tmpDirVector = Vector3.Normalize(tmpHitPoint - transform.position);
                if (distance > 0.3f)
                {
                    // Moves speed units per second along the unit vector to the target: at speed
                    // 10 and 0.02 s per frame that is 0.2 units per frame.
                    transform.Translate(tmpDirVector * speed * Time.deltaTime);
                }
                else
                {
                    anim.SetBool("isWalk", false);
                }
            }
        }
        else
        {
            transform.position = transform.position.x >= rightWall ? new Vector3(rightWall - 0.2f, transform.position.y, transform.position.z) : transform.position;
            transform.position = transform.position.x <= leftWall ? new Vector3(leftWall + 0.2f, transform.position.y, transform.position.z) : transform.position;
            anim.SetBool("isWalk", false);
            // Resetting the target keeps the walk from restarting into the wall on the next frame.
            tmpHitPoint = transform.position;
        }
    }

    public void operateItem()
    {
        // Default pick animation, also used when the object has no Item or its category has no
        // case below.
        string animName = "getItem";

        if (moveToGo != null && moveToGo.GetComponent<Item>() != null) {

            switch (moveToGo.GetComponent<Item>().triggerPlayerCategory)
            {
                case TriggerPlayerOperateCategory.CATCH:
                    animName = "getItem";
                    break;
                case TriggerPlayerOperateCategory.PICK_UP:
                    animName = "getItemSquat";
                    break;
                case TriggerPlayerOperateCategory.LOOK_UP:
                    animName = "getItemUp";
                    break;
                case TriggerPlayerOperateCategory.NONE:
                    // An empty name selects the branch without an animation below.
                    animName = string.Empty;
                    break;
            }
        }
        
        anim.SetBool("isWalk", false);
        if (animName != string.Empty)
        {
            anim.SetTrigger(animName);
        } else
        {
            // Without an animation the item is hit after 0.1 s instead of getItemCor's 0.5 s.
            StartCoroutine(noAnimGetItemCor());
            return;
        }

        

        StartCoroutine(getItemCor());
    }


    /// <summary>
    /// Both coroutines set isOperateItem, which blocks Update until HitItem clears it after the
    /// delay.
    /// </summary>
    IEnumerator getItemCor()
    {
        isOperateItem = true;
        yield return new WaitForSeconds(0.5f);
        HitItem();
    }

    IEnumerator noAnimGetItemCor()
    {
        isOperateItem = true;
        yield return new WaitForSeconds(0.1f);
        HitItem();
    }


    /// <summary>
    /// Calls Hit on whichever of Item and EnvOperation the target has, on both if both are present,
    /// then clears the arrival and operate flags so input and walking resume.
    /// </summary>
    public void HitItem()
    {
        if (moveToGo != null && moveToGo.GetComponent<Item>() != null)
        {
            moveToGo.GetComponent<Item>().Hit();
        }
        if (moveToGo != null && moveToGo.GetComponent<EnvOperation>() != null)
        {
            moveToGo.GetComponent<EnvOperation>().Hit();
        }
        isArriveItem = false;
        isOperateItem = false;
    }

    public void moveToTarget(Vector3 hitPoint)
    {
        
        processHitPoint(hitPoint);
    }

    public void processHitPoint(Vector3 hitPoint)
    {
        print("Begin process Hit Point");

        tmpHitPoint = hitPoint;
        // check wall
        tmpHitPoint.y = tmpHitPoint.y < player_down_position ? player_down_position : tmpHitPoint.y;
        tmpHitPoint.y = tmpHitPoint.y > player_up_position ? player_up_position : tmpHitPoint.y;

        // z is zeroed so the target lies in the 2D plane and does not skew the walk direction or
        // distance.
        tmpHitPoint.z = 0;
        int dir = getDirection();
        if (dir > 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
        } else if (dir < 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }

        print("Finish process Hit Point");
    }

    /// <summary>
    /// Returns 1 if the target is to the right and -1 otherwise; a target at the same x counts as
    /// left, so 0 is never returned.
    /// </summary>
    public int getDirection()
    {
        int dir = 0;
        if (tmpHitPoint.x > transform.position.x)
        {
            dir = 1;
        } else
        {
            dir = -1;
        }
        return dir;
    }

    public void addUserLight()
    {
        userLight.gameObject.SetActive(true);
    }

    /// <summary>
    /// findNothing and operate do not set playerFreeze themselves, but waitMoment clears it 1 s
    /// later in both.
    /// </summary>
    public void findNothing()
    {
        anim.SetTrigger("findNothing");
        StartCoroutine(waitMoment());
    }

    public void operate()
    {
        anim.SetTrigger("operate");
        StartCoroutine(waitMoment());
    }

    public void wearCrown()
    {
        print("wear crown");
        anim.SetBool("isWalk", false);
        anim.SetBool("withCrown", true);
        StartCoroutine(wearCrownCor());
    }

    /// <summary>
    /// For about 0.5 s (10 steps of 0.05 s) it keeps resetting the target and the walk flag, which
    /// cancels any walk started meanwhile, and reasserts withCrown.
    /// </summary>
    IEnumerator wearCrownCor()
    {
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.05f);
            setUpPlayer();
            anim.SetBool("isWalk", false);
            anim.SetBool("withCrown", true);
        }
    }

    /// <summary>
    /// Baby mode divides speed by 1.5 and leaving it multiplies speed back, so the calls must
    /// alternate to keep the base speed: two setBaby(true) calls in a row take 10 to about 4.44.
    /// </summary>
    public void setBaby(bool isBaby  = true)
    {
        playerFreeze = true;
        anim.SetBool("isWalk", false);
        setUpPlayer();
        anim.SetBool("isBaby", isBaby);
        if (isBaby)
        {
            speed = speed / 1.5f;
        } else
        {
            speed = speed * 1.5f;
        }
        
        playerFreeze = false;
    }


    IEnumerator waitMoment()
    {
        yield return new WaitForSeconds(1);
        playerFreeze = false;
    }

    public void userMoveToTarget(Vector3 targetPosition)
    {
        

    }

    /// <summary>
    /// Scripted walk: freezes the player, faces and tweens it to triggerGo's x and y at z 0, then
    /// myCallBack plays the animation and unfreezes the player 1 s later.
    /// </summary>
    public void userOpearteAnim(GameObject triggerGo, string animName, float delayTime)
    {
        playerFreeze = true;

        Sequence mS = DOTween.Sequence();

        anim.SetBool("isWalk", true);

        Vector3 targetPosition = new Vector3(triggerGo.transform.position.x, triggerGo.transform.position.y, 0);
        float distance = Vector2.Distance(transform.position, targetPosition);
        float delX = transform.position.x - targetPosition.x;
        if (delX > 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        // The tween runs at half of speed: 10 units at speed 10 take 2 s.
        float moveDuration = distance / speed * 2;
        print(string.Format(" the value speed / distance is : {0}", moveDuration));

        // SetEase and OnComplete are set on the Sequence returned by Append, so the ease is linear
        // and the callback fires when the whole sequence ends.
        mS.Append(transform.DOMove(targetPosition, moveDuration)).SetEase(Ease.Linear).OnComplete
            (() => {
                myCallBack(animName, delayTime, triggerGo);
                return;
            });
    }

    /// <summary>
    /// triggerGo must not be null here, since GetComponent is called on it; setUpPlayer stops any
    /// walk target left from before the tween.
    /// </summary>
    public void myCallBack(string animName, float delayTime, GameObject triggerGo = null)
    {
        anim.SetTrigger(animName);

        if (LevelLoader.instance.level == Config.WhenYouAreOld)
        {
        }

        if (triggerGo.GetComponent<Item>() != null)
        {
            triggerGo.GetComponent<Item>().playTargetAudio();
        }

        setUpPlayer();
        StartCoroutine(waitMoment());
    }

    /// <summary>
    /// Stopping step used across the class: with the target at the current position, reallyMove
    /// sees zero distance and clears isWalk.
    /// </summary>
    public void setUpPlayer()
    {
        tmpHitPoint = transform.position;
    }


    /// <summary>
    /// Mirrored levels negate and swap the horizontal walls, so left -30 and right 40 become -40
    /// and 30; the vertical band is not mirrored.
    /// </summary>
    public void setUpRestrication(EnvSetup envSetup, bool isMirror = false)
    {
        print("~~~ in setup player restication");
        leftWall = envSetup.player_left_wall;
        rightWall = envSetup.player_right_wall;

        player_up_position = envSetup.player_up_position;
        player_down_position = envSetup.player_down_position;
        if (isMirror) {
            leftWall = -envSetup.player_right_wall;
            rightWall = -envSetup.player_left_wall;
        }
    }

    /// <summary>
    /// Touching a collider stops the walk by moving the target to the current position;
    /// OnCollisionStay2D repeats this on every contact frame.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        print("collision enter");

        anim.SetBool("isWalk", false);
        tmpHitPoint = transform.position;
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        print("collision stay");
        anim.SetBool("isWalk", false);
        tmpHitPoint = transform.position;
    }

    public void moveTarget(Vector3 targetPosition)
    {

    }


    /// <summary>
    /// Plays the getItem animation and blocks input for 0.5 s.
    /// </summary>
    public void openDoor()
    {
        anim.SetBool("isWalk", false);
        setUpPlayer();
        anim.SetTrigger("getItem");
        playerFreeze = true;
        StartCoroutine(openDoorCor());
    }


    IEnumerator openDoorCor()
    {
        yield return new WaitForSeconds(0.5f);
        playerFreeze = false;
    }
}
