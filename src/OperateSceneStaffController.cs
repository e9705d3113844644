/*
 * Rotation puzzle panel: each button index turns a cube, or the button itself when no cube exists
 * for that index, a quarter turn about local Z. When that turn completes, the index's rotation
 * count goes up. The puzzle is solved when every count modulo 4 equals its target. On success it
 * toggles scene objects, may store a memory flag in PlayerPrefs, plays a success sound and closes
 * through the base Close after two seconds. The TapTap variant swaps in a different button set and
 * panel before listeners are attached.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OperateSceneStaffController : BaseUIGameController
{
    [Header("动画")]
    public List<DOTweenAnimation> aniList;

    [Header("按钮")]
    public List<Button>  myControllerButtonList;

    [Header("解谜成功触发")]
    public GameObject successGo;

    [Header("TapTap 彩蛋")]
    public List<Button> specialMyTapTapButtonList;
    public bool isTapTapDifferent = false;

    public GameObject originalPanel;
    public GameObject taptapPanel;


    
    public List<Transform> myCubeList;
    
    
    /// <summary>
    /// These lists are indexed by button position, so each needs at least as many entries as
    /// myControllerButtonList; rotateNumList holds the target quarter-turn count per button.
    /// </summary>
    public List<bool> isControllerButtonWorkList = new List<bool>() { true, true, true, true,};
    public List<int> rotateNumList = new List<int>(){ 2, 0, 2, 0};
    public List<int> currentRotateNumList = new List<int>() { 0, 0, 0, 0 };

    public bool isShow = true;
    public bool isHit = false;
    public bool isFinsih = false;
    public bool isDestroyAfterOperate = true;

    [Header("最后的隐藏的内容的处理")]
    public bool isHiddenInfo = false;
    public HiddenInfoCategory hiddenInfoCategory;

    [Header("声音")]
    public AudioClip targetAudio;
    public AudioClip successAudio;
    






    private void OnEnable()
    {
        // Declaring this method hides the base one, so the explicit base call is what keeps the
        // player freeze and unfreeze.
        base.OnEnable();
    }

    private void OnDisable()
    {
        base.OnDisable();
    }
    void Start()
    {
        base.Start(); 


        if (taptapPanel != null)
        {
            taptapPanel.SetActive(false);
        }

        if (isTapTapDifferent)
        {
            // The TapTap variant replaces the button list, so index i then means the i-th special
            // button.
            myControllerButtonList.Clear();
            foreach (var item in specialMyTapTapButtonList)
            {
                myControllerButtonList.Add(item);
            }
            originalPanel.SetActive(false);
            taptapPanel.SetActive(true);
        }

        for (int i = 0; i < myControllerButtonList.Count; i++)
        {
            // Copied per iteration so each listener passes its own index rather than the loop's
            // final value.
            var tmpInt = i;
            myControllerButtonList[i].onClick.AddListener(()=> { 
                onButtonClick(tmpInt);
            });

        }
        
    }
    


    void Update()
    {
               
    }

    

    public void onButtonClick(int index)
    {  
        print("@@@@@@ i am in button click");
        print(index);
        if (isFinsih) return;
        // Locked until the tween finishes, so a button cannot stack rotations before its count is
        // incremented.
        if (isControllerButtonWorkList[index])
        {
            isControllerButtonWorkList[index] = false;

            Sequence seq = DOTween.Sequence();
            

            if (myCubeList.Count > index)
            {
                seq.Append(
              
                   myCubeList[index].DORotate(new Vector3(0,0,90), 0.9f, RotateMode.LocalAxisAdd).SetUpdate(true).OnComplete(() =>
                   {
                       onAnimationFinishCheck(index);
                   })
               .OnStart(()=> {
                   playTargetAudio();
               }));
            } else
            {
                // Buttons beyond the cube list rotate their own transform in 0.3 seconds;
                // SetUpdate(true) runs either tween on unscaled time.
                seq.Append(

                    myControllerButtonList[index].transform.DORotate(new Vector3(0, 0, 90), 0.3f, RotateMode.LocalAxisAdd).SetUpdate(true).OnComplete(() =>
                    {
                        onAnimationFinishCheck(index);
                    })
                .OnStart(() => {
                    playTargetAudio();
                }));
            }
            

            seq.Play();
        }
    }

    public void playTargetAudio()
    {
        if (AudioManager.instance != null && targetAudio != null)
        {
            AudioManager.instance.itemTouch(targetAudio);
        }
    }
    
    public void onAnimationFinishCheck(int index)
    {
        
        print("@@@ animation finish call back");

        isControllerButtonWorkList[index] = true;
        // Example with targets 2,0,2,0: two presses each on buttons 0 and 2 give counts 2,0,2,0
        // and finish; four presses on button 1 give 4, which is 0 modulo 4 and still matches.
        currentRotateNumList[index] ++;
        // Once true, onButtonClick ignores further presses.
        isFinsih = checkIfFinishAll();
        if (isFinsih)
        {
            print("@ Hey man i am Success");

            changeGoListState();  // 场景改变


            if (isHiddenInfo)
            {
                string playerPref = string.Empty;
                switch (hiddenInfoCategory)
                {
                    case HiddenInfoCategory.COLLECT_MEMORY_1:
                        playerPref = Config.isCollectMemory1;
                        break;
                    case HiddenInfoCategory.COLLECT_MEMORY_2:
                        playerPref = Config.isCollectMemory2;
                        break;
                    case HiddenInfoCategory.COLLECT_MEMORY_3:
                        playerPref = Config.isCollectMemory3;
                        break;
                }

                // Categories other than the three memory cases leave the key unset, so nothing is
                // saved.
                if (playerPref != string.Empty)
                {
                    print("@@@ i am ready to set memory");
                    PlayerPrefs.SetInt(playerPref, 1);
                }
            }

            if (successAudio != null && AudioManager.instance != null)
            {
                AudioManager.instance.itemTouch(successAudio);
            }
            // isShow decides whether winGo appears and isHit whether its Item is hit; with
            // isDestroyAfterOperate the base also plays PasswordCorrect.
            Close(isDestroyAfterOperate, isShow, 2f, false, isHit);

            print("@ Finish process Success...");
        }
    }
    
    public bool checkIfFinishAll()
    {
        // Loops over the current counts, so rotateNumList must be at least as long.
        for (int i =0; i<currentRotateNumList.Count; i++)
        {
            if (currentRotateNumList[i] % 4 != rotateNumList[i])
            {
                return false;
            }
        }
        return true;
    }



}
