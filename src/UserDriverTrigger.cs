/*
 * Walks the player to a car with a tween, rides it to a destination, then flips a list of objects
 * and returns control. Run starts the chain, its OnComplete calls runTor, and runTor's OnComplete
 * calls carRunComplete. Start must already have found the Player-tagged object.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class UserDriverTrigger : MonoBehaviour
{
    public GameObject carFixedGo;
    public GameObject carDestinationGo;
    public GameObject grandPaGo;
    public PlayerMovement player;
    [Header("最后改变的状态列表")]
    public List<GameObject> finallyChangeGoList;
    [Header("声音")]
    public AudioClip carAudioClip;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("Player").GetComponent<PlayerMovement>();
    }

    public void Run()
    {
        print(" i am in fucking Run");
        Sequence mySequence = DOTween.Sequence();
        player.anim.SetBool("isWalk",true);
        Vector3 target  = carFixedGo.transform.position;
        float distance = Vector2.Distance(player.transform.position, target);
        // Distance is measured in the x-y plane, and the duration is twice distance over speed, so
        // 3 units at speed 6 takes 1 second.
        float moveDuration = distance / player.speed * 2;
        mySequence.Append(player.transform.DOMove(target,moveDuration)).OnComplete(()=>
        {
            runTor();
        });
    }

    public void runTor()
    {
        player.transform.localScale = new Vector3(1,1,1);
        player.anim.SetBool("isWalk",false);
        player.anim.SetBool("inCar",true);
        print("in run tor");
        // Stays frozen through the 1 second pause and the 4.5 second ride until carRunComplete
        // clears it.
        player.playerFreeze = true;
        Vector3 target = carDestinationGo.transform.position;
        Sequence mySequence = DOTween.Sequence();
        mySequence.AppendInterval(1f).AppendCallback(()=>{
            carFixedGo.SetActive(false);
        }).Append(player.transform.DOMove(target,4.5f)).SetEase(Ease.InQuint).OnComplete(()=>{
            carRunComplete();
        });
        if (AudioManager.instance!=null){
        AudioManager.instance.itemTouch(carAudioClip);
        }
    }

    void carRunComplete()
    {
        print("car run complate");
        player.anim.SetBool("inCar",false);
        
        foreach (var go in finallyChangeGoList)
        {
            // Each object is inverted rather than set, so a second ride would restore the original
            // states.
            go.SetActive(!go.activeSelf);
        }
        player.setUpPlayer();
        player.playerFreeze = false;
    }

}
