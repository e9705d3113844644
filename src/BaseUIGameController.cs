/*
 * Base for puzzle panels: while a panel is enabled it freezes the object tagged Player. Close
 * marks the panel busy, waits, then may show a reward object, hit its Item and start the Board
 * finish. It then hides or destroys the panel and invokes a callback. The busy flag, set by
 * tellDadIsFinish and cleared by tellDadFinishIsOver, stops the close button from starting a
 * second close while one is pending. Disabling the panel unfreezes the player again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public delegate void CloseCallBack();

public class BaseUIGameController : MonoBehaviour // UI Controller
{
    [Header("解谜成功激活的GameObject")]
    public GameObject winGo;

    public Button closeBtn;

    public PlayerMovement player;

    [Header("成功之后要改变的List")]
    public List<GameObject> changeGoStateList;
    public bool isFatherFinsih = false;

    
    

    
    public void OnEnable()
    {
        // If no Player-tagged object exists, player keeps its earlier value and nothing is frozen;
        // otherwise the walk animation is also switched off.
        GameObject go = GameObject.FindWithTag("Player");
        if (go != null)
        {
            player = go.GetComponent<PlayerMovement>();
            print(string.Format(" the value player is : {0}", player));
            player.playerFreeze = true;
            player.anim.SetBool("isWalk", false);
        } else
        {
            print(string.Format(" ERROR : !!!! the value is : {0}", go));
        
        }


        if (AudioManager.instance != null)
        {
        }
    }
    public void OnDisable()
    {
        if (player != null)
        {
            player.playerFreeze = false;
        }

        if (AudioManager.instance != null)
        {
        }
    }

    public void Start()
    {
        // The close button only hides the panel: no destroy, no reward object, no game finish.
        closeBtn.onClick.AddListener(() => {
            tempHidden();
        });
    }

    public void tellDadIsFinish()
    {
        isFatherFinsih = true;
    }

    public void tellDadFinishIsOver()
    {
        isFatherFinsih = false;
    }

    public void tempHidden()
    {
        // Ignored while a Close is pending, so clicking during the delay does not start another
        // coroutine.
        if (isFatherFinsih)
        {
            return;
        }
        Close(false,false, 0.01f, false);
    }

    public void Close(bool isDestroy = false, bool isShowItem = false, float delayTime = 0.01f, bool isFinishGame = false, bool isHit = true , CloseCallBack callBack = null, bool isAudio = true)
    {
        tellDadIsFinish();
        StartCoroutine(delayClose(delayTime, isDestroy, isShowItem , isFinishGame,  isHit, callBack));
        // The correct-password sound plays only for destroying closes, and not when isAudio is
        // false.
        if (AudioManager.instance != null && isDestroy && isAudio)
        {
            AudioManager.instance.PasswordCorrect();
        }
    }


    public void changeGoListState()
    {
        print(" @@ i am in change go list state ");
        changeGoStateList.ForEach(x => {
            // Toggles rather than sets, so calling this twice restores the original states.
            x.SetActive(!x.activeSelf);
        });
    }


    IEnumerator delayClose(float delayTime, bool isDestroy, bool isShowItem, bool isFinishGame, bool isHit , CloseCallBack callBack)
    {

        print("@@@@ i am in close ");
        
        yield return new WaitForSeconds(delayTime);
        
        // 是否需要激活？
        if (isShowItem && winGo != null)
        {
            print("ready to active items ");
            winGo.SetActive(true);
            print("has items, ready to get");
            if (isHit && winGo.GetComponent<Item>() != null)
            {
                winGo.GetComponent<Item>().Hit();
            }
        }

        // 是否触发游戏通关
        if (isFinishGame)
        {
            GameObject.Find("Board").GetComponent<Board>().StartFinish();
        }
        
        // The flag is cleared before hiding so a reopened panel can be closed again; deactivating
        // then runs OnDisable, which unfreezes the player.
        tellDadFinishIsOver();
        gameObject.SetActive(false);

        // 是否需要销毁
        if (isDestroy)
        {
            Destroy(gameObject);
        }

        if (callBack != null)
        {
            callBack();
        }
        
    }
}
