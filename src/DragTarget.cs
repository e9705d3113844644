/*
 * Reacts when a named item is dropped on this object. useItemToItem looks the name up in a table
 * that Start builds from two parallel inspector lists, runs some immediate effects, and then
 * passes the mapped Drag_Type to startOperate. startOperate runs the effect for that type, such as
 * ending the level through Board, showing otherGo, opening a choice popup or running a timed
 * animation coroutine. Many effects end by toggling readyToChangeGoList with changeGoState and
 * playing targetClip through the AudioManager singleton when it exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class DragTarget : MonoBehaviour {
	[Header("Drag 相关")]
	public	List<string> dragNameList;
	public	List<Drag_Type> dragTypeList;

	/// <summary>
	/// Filled once in Start; useItemToItem returns false for any item name that is not a key here.
	/// </summary>
	private	Dictionary<string,Drag_Type> dragDict=new Dictionary<string, Drag_Type>();
	/// <summary>
	/// When isCounter is set, this is the number of accepted drops needed before startOperate runs.
	/// </summary>
	public  int targetCounter;
	public	bool isShowObject;
	public	bool isCounter;

    public  bool isShowObjectHit; //had hit

    public bool isRunAnimation;
	private Board myBoard;
	private Item myItem;
	/// <summary>
	/// Counts accepted drops; it only grows while isCounter is set and is never reset here.
	/// </summary>
	private int counter;

	[Header("对应 Active Other Go")]
	public	GameObject otherGo;
	public	GameObject readyToDestroyGo;
    public bool destroyMyself = true;

	[Header("改变 sprite 状态")]
	public	List<GameObject> readyToChangeGoList;

	public DragAchievementTrigger myAchiTrigger;

	public GameObject UIFather;
    
    [Header("声音部分")]
    public List<AudioClip> needClipList;

    /// <summary>
    /// Played after several effect types; playMyTargetAudio skips it when it is unset.
    /// </summary>
    public AudioClip targetClip;

	void Start () {

		UIFather = GameObject.FindWithTag ("UI");
		myBoard = GameObject.Find ("Board").GetComponent<Board> ();
		print (string.Format (" the value myBoard is : {0}",myBoard));
		myItem = this.GetComponent<Item> ();
		// dragTypeList must hold at least as many entries as dragNameList. A repeated name keeps
		// the type from its last occurrence, because the indexer overwrites.
		for (int i = 0; i < dragNameList.Count; i++) {
			dragDict [dragNameList [i]] = dragTypeList [i];
		}

		if(otherGo != null){
			otherGo.SetActive (false);
		}
		// Caches an optional achievement trigger on the same object; without one, useItemToItem
		// skips that step.
		if(this.GetComponent<DragAchievementTrigger>() != null){
			this.myAchiTrigger = this.GetComponent<DragAchievementTrigger> ();
		}
	}

	public bool useItemToItem(string itemName){
        if (!dragDict.ContainsKey(itemName))
        {
            print("not contains key");
            return false;
        }
		Drag_Type dragType = dragDict [itemName];
		// The object shown is the child whose name equals the dropped item's name, so such a child
		// must exist when isShowObject is set.
		if (isShowObject) {
			this.transform.Find (itemName).gameObject.SetActive (true);
            if (this.isShowObjectHit)
            {
                this.transform.Find(itemName).gameObject.GetComponent<Item> ().Hit();
            }
		}
        if (isRunAnimation)
        {
            print("@@@@@ i am ready to run animation");
            this.gameObject.GetComponent<Animator>().SetTrigger("Run");
        }
		// These side effects run on every accepted drop, even while the counter is still below
		// targetCounter.
		if (readyToDestroyGo != null) {
			GameObject.Destroy (readyToDestroyGo);
		}
		if (myAchiTrigger != null) {
			myAchiTrigger.triggerAchievement (itemName);
		}
		// The test is >= and counter keeps growing, so every drop from the targetCounter-th on
		// runs startOperate. With targetCounter 3, drops 1 and 2 only count, while drops 3, 4 and
		// later operate. Every accepted drop returns true.
		if (isCounter) {
			counter++;
		if (counter >= targetCounter) {
				startOperate (dragType);
				return true;
			}
			return true;
		} else {
			startOperate (dragType);
			return true;
		}
	}

	/// <summary>
	/// Runs the one effect mapped to dragType. A type with no branch does nothing, and the result
	/// is true in every case.
	/// </summary>
	public bool startOperate(Drag_Type dragType){
		if(dragType == Drag_Type.DeadGirl){
			myBoard.StartFinish ();
			changeGoState ();
		}else if(dragType == Drag_Type.GetItem){
			myItem.itemTypeGetCanOperate (false);
			changeGoState ();
            playMyTargetAudio();
		} else if (dragType == Drag_Type.NovelPart) {
			myItem.getNovelPart ();
			changeGoState ();
		} else if (dragType == Drag_Type.TriggleFail) {
			myBoard.StartFailFinish ();
		} else if (dragType == Drag_Type.ShowChooseToSuccess) {
			showChooseToSuccess ();
		} else if (dragType == Drag_Type.ShowChooseToGet) {
			showChooseToGet ();
		} else if (dragType == Drag_Type.ActiveOtherGo) {
			activeOtherGameObject ();
            playMyTargetAudio();
        } else if (dragType == Drag_Type.AnimationAndChangeSprite) {
			animationAndChangeSprite ();
		} else if (dragType == Drag_Type.LevelCubeAnimation) {
			levelCubeAnimation ();
		} else if (dragType == Drag_Type.LevelChickenAnimation) {
			levelChickenAnimation ();
		} else if (dragType == Drag_Type.LevelCookMachineAnim) {
			levelCookMachineAnim ();
		} else if (dragType == Drag_Type.LevelEvilSpriteAnim) {
			levelEvilSpriteAnim ();
		} else if (dragType == Drag_Type.DefaultUse) {
			changeGoState ();
            playMyTargetAudio();
        } else if(dragType == Drag_Type.TriggerSuccessCount){
            triggerSuccessCount();
			changeGoState();
			playMyTargetAudio();
        }else if (dragType == Drag_Type.ItemRunAnim)
        {
            runItemAnim();
            playMyTargetAudio();
        }
        return true;
	}

    public void runItemAnim()
    {
        Animator animator = this.GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetTrigger("run");
        }
        triggerSuccessCount();
    }

    /// <summary>
    /// Adds one to the SuccessTrigger on the object tagged successTrigger; with no such object
    /// nothing happens.
    /// </summary>
    public void triggerSuccessCount()
    {
        if (GameObject.FindWithTag("successTrigger") != null)
        {
            GameObject.FindWithTag("successTrigger").GetComponent<SuccessTrigger>().addCounter();
        }
    }

	/// <summary>
	/// targetClip plays at once, while readyToChangeGoList toggles two seconds later in
	/// evilSpriteCor.
	/// </summary>
	public void levelEvilSpriteAnim(){
		this.gameObject.GetComponent<Animator> ().enabled = true;
		StartCoroutine(evilSpriteCor ());
		if (AudioManager.instance != null) {
			AudioManager.instance.itemTouch (targetClip);
		}
	}

	IEnumerator evilSpriteCor(){
		yield return new WaitForSeconds (2);
		changeGoState ();
	}

	/// <summary>
	/// After showing otherGo and notifying the level state manager, this object removes itself: it
	/// is destroyed, or deactivated when destroyMyself is false. Either way it takes no further
	/// drops.
	/// </summary>
	public void activeOtherGameObject(){
		if (otherGo != null) {
			otherGo.SetActive (true);
		}
		GameObject levelStateManager = GameObject.FindWithTag ("LevelSateManager");
		if (levelStateManager != null) {
			levelStateManager.GetComponent<LevelStateManager> ().changeStatu ();
		}
        if (destroyMyself)
        {
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
	}

	/// <summary>
	/// The machine sound plays only on the water level; the animation runs on every level.
	/// </summary>
	public void animationAndChangeSprite(){
		if (AudioManager.instance != null && LevelLoader.instance.level == Config.WaterLevel) {
			AudioManager.instance.mixMahcineRun ();
		}
		StartCoroutine (animationAndChangeSpriteCoroutine ());
	}

	/// <summary>
	/// Timeline: run is set at 0 s, the objects toggle at 1.8 s, and run clears at 2.6 s.
	/// </summary>
	IEnumerator animationAndChangeSpriteCoroutine(){
		this.gameObject.GetComponent<Animator> ().SetBool ("run",true);
		yield return new WaitForSeconds (1.8f);
		changeGoState ();
		yield return new WaitForSeconds (0.8f);
		this.gameObject.GetComponent<Animator> ().SetBool ("run", false);
	}

	public void levelCubeAnimation(){
		StartCoroutine (levelCubeAnimationCoroutine ());
	}

	/// <summary>
	/// Timeline: the trigger fires at 0.5 s; at 1.3 s the first clip plays and
	/// readyToChangeGoList[0] hides; at 3.5 s the second clip plays and readyToChangeGoList[1]
	/// shows. needClipList needs two clips.
	/// </summary>
	IEnumerator levelCubeAnimationCoroutine(){

		yield return new WaitForSeconds (0.5f);
        this.gameObject.GetComponent<Animator> ().SetTrigger ("run");
		yield return new WaitForSeconds (0.8f);
        playTargetAudio(needClipList[0]);
        readyToChangeGoList[0].SetActive(false);

        yield return new WaitForSeconds (2.2f);
        playTargetAudio(needClipList[1]);
        readyToChangeGoList[1].SetActive(true);
	}

    public void playMyTargetAudio()
    {
        if (targetClip != null)
        {
            playTargetAudio(targetClip);
        }
    }

    public void playTargetAudio(AudioClip tmpAudioClip)
    {
        if (AudioManager.instance != null)
        {
            AudioManager.instance.itemTouch(tmpAudioClip);
        }
    }
    public void levelChickenAnimation(){
		StartCoroutine (levelChickenAnimationCoroutine());
	}

	IEnumerator levelChickenAnimationCoroutine(){
		readyToChangeGoList [0].SetActive (true);
		yield return new WaitForSeconds (0.1f);
	}
		
	/// <summary>
	/// Shows readyToChangeGoList[1] and fires its run trigger when it has an Animator. The
	/// coroutine hides this object's collider and sprite at once, then after four seconds shows
	/// readyToChangeGoList[0] and plays targetClip.
	/// </summary>
	public void levelCookMachineAnim(){
		readyToChangeGoList [1].SetActive (true);
		if (readyToChangeGoList [1].GetComponent<Animator> () != null) {
			print ("animator is not null");
			readyToChangeGoList [1].GetComponent<Animator> ().SetTrigger ("run");
		}
		StartCoroutine (levelCookMachineAnimCor ());
	}

	IEnumerator levelCookMachineAnimCor(){
		this.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
        this.gameObject.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds (4);

		readyToChangeGoList [0].SetActive (true);
		if (AudioManager.instance != null) {
			AudioManager.instance.itemTouch (targetClip);
		}
	}

	/// <summary>
	/// The choice popup calls Board.StartFinish through its chooseSuccess event.
	/// </summary>
	public void  showChooseToSuccess(){
		chooseManager cm = showChoose ();
		cm.chooseSuccess += myBoard.StartFinish;
	}

	public void showChooseToGet(){
		chooseManager cm = showChoose ();
		cm.chooseSuccess += myItem.itemTypeGetCanOperateIsRight;
	}

	/// <summary>
	/// The prefab path depends on the current level, with one path for each of three levels.
	/// Parenting with worldPositionStays false keeps the prefab's local layout under the UI root
	/// found in Start.
	/// </summary>
	public chooseManager showChoose(){
		GameObject showChoose = null;
		if (LevelLoader.instance.level == Config.WatchingMovieLevel) {
			showChoose = Instantiate (Resources.Load (Config.showChoose ())) as GameObject;
		} else if(LevelLoader.instance.level == Config.WuxiaLevel){
			showChoose = Instantiate (Resources.Load (Config.showChoose2 ())) as GameObject;
		}  
        else if (LevelLoader.instance.level == Config.SleepBeautyLevel)
        {
            showChoose = Instantiate(Resources.Load(Config.showChoose3())) as GameObject;
        }
        showChoose.transform.SetParent (UIFather.transform,false);
		return showChoose.GetComponent<chooseManager>();
	}
    
    /// <summary>
    /// 游戏逻辑：如果原本的 go 是显示的，则给它隐藏，如果原本是隐藏的，则给它显示
    /// </summary>
    public void changeGoState(){
		print ("@ In Drag Target change go list state");
		// Reads activeSelf, the object's own flag, so an object under an inactive parent still
		// flips. Null entries are skipped, and two calls cancel each other out.
		foreach (GameObject go in readyToChangeGoList) {
			if (go != null) {
				go.SetActive (!go.activeSelf);
			}
		}
	}

}
