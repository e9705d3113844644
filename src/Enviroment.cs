/*
 * Keeps the player and camera confined to one room at a time and moves them between rooms when a
 * door is used. Each room has an EnvSetup of bounds, which is passed to both PlayerMovement and
 * SmoothCamera2D, plus spawn positions that changeRoom uses. Mirror mode flips this object and the
 * Board horizontally, mirrors spawn positions through processPlayerLocation, and passes the mirror
 * flag into every later bounds setup.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
public class Enviroment : MonoBehaviour {

	[Header("Living Room")]
	public	GameObject livingRoomGo;
	public  Vector3 kitchenDoor;
    public Vector3 collidorEnterLivingRoomDoor;
    public	EnvSetup livingEnv;

	[Header("Kitchen")]
	public	GameObject kitchenGo;
    public  Vector3 kitchenRoomInitPosition;
	public	EnvSetup kitchenEnv;

    [Header("Collidor")]
    public Vector3 livingRoomEnterCollidorPos;
    public Vector3 bathRoomEnterCollidorPos;
    public Vector3 sleepRoomEnterCollidorPos;
    public	EnvSetup corridorEnv;

    [Header("BathRoom")]
    public Vector3 collidorEnterBathRoomPos;
    public	EnvSetup bathRoomEnv;

    [Header("SleepRoom")]
    public Vector3 collidorEntersleepRoomPos;
    public	EnvSetup sleepRoomEnv;

    [Header("Env Setup")]
    public Env_Current envCurrent;
    public	SmoothCamera2D camera;
    public GameObject playerGo;
	private	PlayerMovement playerMovement;

	public List<GameObject> livingRoomItems;
    public List<GameObject> kitchenRoomItems;
    public	List<List<GameObject>> allRoomItems;

    public Light mainLight;
    [Header("Mirror")]
    public bool isInMirror;
    public GameObject myBoard;


    /// <summary>
    /// Cached in Awake so PlayerMovement is ready when Start calls InitGame.
    /// </summary>
    public void Awake(){
		this.playerMovement = this.playerGo.GetComponent<PlayerMovement> ();
    }

	public void Start(){
		// Takes a snapshot of the objects tagged for each room when Start runs; objects tagged
		// later are not included.
		this.livingRoomItems =new List<GameObject>(GameObject.FindGameObjectsWithTag ("LivingRoomItems"));
		this.kitchenRoomItems =new List<GameObject>(GameObject.FindGameObjectsWithTag ("KitchenRoomItems"));
		myBoard = GameObject.FindWithTag ("Board");
		InitGame(envCurrent);
        // The horror level dims the main light to 0.3 and gives the player its own light.
        if (LevelLoader.instance.level == Config.HorrleStoryLevel)
        {
            mainLight.intensity = 0.3f;
            playerMovement.addUserLight();
        }
	}

    /// <summary>
    /// Sets up the player, applies the chosen room's bounds without mirroring, centres the camera
    /// on the player and records the room. Unmatched values fall back to the living room.
    /// </summary>
    public void InitGame(Env_Current envCurrent){
		playerMovement.setUpPlayer ();
		EnvSetup tmpEnvSetup = livingEnv;
		switch (envCurrent) {
		case Env_Current.Living_Room:
			tmpEnvSetup = livingEnv;
			break;
		case Env_Current.Kitchen_Room:
			tmpEnvSetup = kitchenEnv;
			break;
        case Env_Current.Corridor_Room:
            tmpEnvSetup = corridorEnv;
            break;
        case Env_Current.Bath_Room:
            tmpEnvSetup = bathRoomEnv;
            break;
        case Env_Current.Sleep_Room:
            tmpEnvSetup = sleepRoomEnv;
            break;
		default:
			tmpEnvSetup = livingEnv;
			break;
		}
		playerMovement.setUpRestrication (tmpEnvSetup,false);
		camera.setUpRestrication (tmpEnvSetup,false);
		camera.MoveToPlayer ();
		this.envCurrent = envCurrent;
	}

	/// <summary>
	/// Using a door first places the player at that door's spawn point, mirrored in mirror mode,
	/// and then applies the destination room's bounds with the current mirror flag. Enter_Mirror
	/// neither moves the player nor changes the bounds; it toggles mirror mode instead.
	/// </summary>
	public void changeRoom(Door_Type clickDoor){
		switch (clickDoor) {
		case Door_Type.Living_Enter_Kitchen:
            playerGo.transform.position = processPlayerLocation(kitchenRoomInitPosition);
			break;
		case Door_Type.Kitchen_Enter_Living:
			playerGo.transform.position = processPlayerLocation(kitchenDoor);
			break;
        case Door_Type.Living_Enter_Corridor:
			playerGo.transform.position = processPlayerLocation(livingRoomEnterCollidorPos);
			break;
        case Door_Type.Corridor_Enter_Living:
			playerGo.transform.position = processPlayerLocation(collidorEnterLivingRoomDoor);
			break;
        case Door_Type.Corridor_Enter_BathRoom:
			playerGo.transform.position = processPlayerLocation(collidorEnterBathRoomPos);
			break;
        case Door_Type.BathRoom_Enter_Corridor:
			playerGo.transform.position = processPlayerLocation(bathRoomEnterCollidorPos);
			break;
        case Door_Type.Corridor_Enter_SleepRoom:
			playerGo.transform.position = processPlayerLocation(collidorEntersleepRoomPos);
			break;
        case Door_Type.SleepRoom_Enter_Corridor:
			playerGo.transform.position = processPlayerLocation(sleepRoomEnterCollidorPos);
			break;
        }
		if (clickDoor == Door_Type.Kitchen_Enter_Living||clickDoor == Door_Type.Corridor_Enter_Living) {
			playerMovement.setUpRestrication (livingEnv,isInMirror);
			camera.setUpRestrication (livingEnv,isInMirror);
		} else if (clickDoor == Door_Type.Living_Enter_Kitchen) {
			playerMovement.setUpRestrication (kitchenEnv,isInMirror);
			camera.setUpRestrication (kitchenEnv,isInMirror);
        }else if(clickDoor == Door_Type.BathRoom_Enter_Corridor||clickDoor == Door_Type.Living_Enter_Corridor||clickDoor == Door_Type.SleepRoom_Enter_Corridor){
            playerMovement.setUpRestrication(corridorEnv,isInMirror);
            camera.setUpRestrication(corridorEnv, isInMirror);
        }
        else if(clickDoor == Door_Type.Corridor_Enter_BathRoom){
            playerMovement.setUpRestrication(bathRoomEnv, isInMirror);
            camera.setUpRestrication(bathRoomEnv, isInMirror);
        }
        else if(clickDoor == Door_Type.Corridor_Enter_SleepRoom){
            playerMovement.setUpRestrication(sleepRoomEnv, isInMirror);
            camera.setUpRestrication(sleepRoomEnv, isInMirror);
        }else if(clickDoor == Door_Type.Enter_Mirror){
            // The flag flips before enterMirrorOperate runs, so that method receives the new mode.
            isInMirror = !isInMirror;
            enterMirrorOperate(isInMirror);
        }
		playerMovement.setUpPlayer ();
		camera.MoveToPlayer ();
	}

    /// <summary>
    /// Entering mirror mode sets the x scale of this object and the Board to -1, and leaving
    /// restores 1. The level state manager object must carry a MirrorLevelControl. On the
    /// WhenYouAreOld level, setBaby is true only while in the mirror.
    /// </summary>
    public void enterMirrorOperate(bool isEnterMirror){
        print("i am in enter Mirror Operate ");
        StartCoroutine(mirrorCor());
        if (isEnterMirror)
        {
            this.gameObject.transform.localScale = new Vector3(-1, 1, 1);
            myBoard.transform.localScale = new Vector3(-1, 1, 1);
            camera.isInMirror = true;
            GameObject.FindGameObjectWithTag("LevelSateManager").GetComponent<MirrorLevelControl>().enterMirror();
            if (LevelLoader.instance.level == Config.WhenYouAreOld)
            {
                playerMovement.setBaby(true);
            }
        }
        else{
            print("?????");
            camera.isInMirror = false;
            this.gameObject.transform.localScale = new Vector3(1, 1, 1);
            myBoard.transform.localScale = new Vector3(1, 1, 1);
            GameObject.FindGameObjectWithTag("LevelSateManager").GetComponent<MirrorLevelControl>().enterNormalWorld();
            if (LevelLoader.instance.level == Config.WhenYouAreOld)
            {
                playerMovement.setBaby(false);
            }
        }
    }

    /// <summary>
    /// The popup built by the Board is destroyed after 1.5 seconds.
    /// </summary>
    IEnumerator mirrorCor(){
        GameObject popup = myBoard.GetComponent<Board>().buildEnterMirrorPopup();
        yield return new WaitForSeconds(1.5f);
        Destroy(popup);
    }

    /// <summary>
    /// In mirror mode only x is negated, so (4, 1, 0) becomes (-4, 1, 0); outside mirror mode the
    /// input is returned unchanged.
    /// </summary>
    public Vector3 processPlayerLocation(Vector3 inputLocation){
        if (isInMirror)
        {
            Vector3 tmpLocation = new Vector3(-inputLocation.x, inputLocation.y, inputLocation.z);
            print(string.Format(" the value is : {0}", tmpLocation));
            return tmpLocation;
        }
        else { return inputLocation; }
    }
}
