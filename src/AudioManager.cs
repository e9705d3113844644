/*
 * Central sound player reached through the static instance. Awake keeps the first AudioManager
 * across scene loads and destroys later ones. Interface clips go to uiSource through PlayUISound.
 * Gameplay clips go to efxSource, as one-shots through PlaySingleSound or as a single looping clip
 * through PlayLoopSound. Several methods throttle repeats with a public playing flag: the flag is
 * set when the clip plays and cleared by a coroutine after delay (1.2 s) or guitarDelay (0.5 s).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// Global Audio Controller
public class AudioManager : MonoBehaviour {

    /// <summary>
    /// Checked by PlayUISound, PlaySingleSound, PlayLoopSound and some callers; when true, they
    /// return before playing anything.
    /// </summary>
    public bool isMute;

    // one-off efx
    public AudioSource efxSource;

    //UI efx
    public AudioSource uiSource;

    public AudioClip openDoor;

    public AudioClip passwordCorrect;

    public AudioClip passwordWring;

    public AudioClip touchCat;

    public AudioClip mixMachine;

    public AudioClip success;

    public AudioClip fail;

    [Header("猫")]
    public List<AudioClip> catAudioClipList;

    //new sound

    [Header("冰箱")]
    public AudioClip openFrigre;

    public AudioClip closeFrigre;

    [Header("UI的音效")]

    public AudioClip menuBtnClick;

    public AudioClip pickUpStn;

    public AudioClip dragStn;

    public AudioClip dragStnWrong;

    public AudioClip dragStnRight;

    public AudioClip uiBtnMachineSound;

    public AudioClip uiBtnDigitalSound;

    public AudioClip uiSuccessPassPuzzle;

    public AudioClip uiAchiceveGet;

    public AudioClip uiPuzzleOpen;

    public AudioClip uiPuzzleClose;

    public AudioClip checkProp;

    public AudioClip horriblePickUpStn;

    [Header("吉他六根弦")]
    public List<AudioClip> guitarLineList;

    /// <summary>
    /// Busy flags for throttled sounds: while a flag is true, the matching method skips its clip
    /// until the reset coroutine clears it.
    /// </summary>
    [Header("Check")]

    public bool playingWalk;

    public bool playingTouchCat;

    public bool playingPasswordCorrect;

    public bool playingSuccess;

    public bool playingFail;

    public bool playingItemTouch;

    public bool playingOperateRefrigera;

    public bool playingGuitar;

    public bool playingKeyboardClick;

    //change scene audio (i can not use chinese in editor)

    [Header("Cut Scene audio (i can not use chinese in editor)")]
    public AudioClip LEVEL_6;

    /// <summary>
    /// PlayCutSceneAudio selects these clips from a CS_AUDIO_TYPE value.
    /// </summary>
    public AudioClip LEVEL_9;

    public AudioClip LEVEL_10_1;

    public AudioClip LEVEL_10_2;

    public AudioClip LEVEL_11;

    public AudioClip LEVEL_12_1;

    public AudioClip LEVEL_12_2;

    public AudioClip LEVEL_18;

    public AudioClip LEVEL_123;

    public AudioClip LEVEL_11_2;

    public AudioClip LEVEL_16_1;

    public AudioClip LEVEL_16_2;

    [Header("关卡结束音效")]
    public AudioClip normalSuccessAudio;

    public AudioClip normalFailAudio;

    public AudioClip guitarlevelSuccessAudio;

    public AudioClip impossibleRoomFailAudio;

    //delay time 
    float delay = 1.2f;

    //guitarDelay
    float guitarDelay = 0.5f;

    /// <summary>
    /// Set by the first AudioManager to wake; callers check it for null before using it.
    /// </summary>
    public static AudioManager instance = null;
	
	void Awake () {
        //if instance == null ,instance this meaning this game object 
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            // Any later AudioManager destroys its own GameObject, so the first one keeps playing.
            Destroy(gameObject);
        }

        //do not delete this game obj 
        DontDestroyOnLoad(gameObject);
	}
	
    //play success sound method 
    public void Success () {
        if (isMute)
        {
            return;
        }

        // Plays only when no success sound is marked busy. The reset coroutine starts on every
        // call, including skipped ones. For example, calls at 0 s and 1.0 s both start timers, and
        // the first timer clears the flag at 1.2 s.
        if (!playingSuccess)
        {
            playingSuccess = true;
            PlayUISound(success);
        }
        StartCoroutine(ResetSuccessAudio());
    }

    IEnumerator ResetSuccessAudio()
    {
        yield return new WaitForSeconds(delay);
        playingSuccess = false;
    }

    //play fail audio method 
    public void Fail () {
        if (isMute)
        {
            return;
        }

        if (!playingFail)
        {
            playingFail = true;
            PlayUISound(fail);
        }
        StartCoroutine(ResetFailAudio());
    }

    IEnumerator ResetFailAudio()
    {
        yield return new WaitForSeconds(delay);
        playingFail = false;
    }
    
    //checkPropAudio 
    public void checkPropAudio () {
        PlayUISound(checkProp);
    }
    
    //uiPuzzleOpen
    public void uiPuzzleOpenAudio () {
        PlayUISound(uiPuzzleOpen);
    }

    //uiPuzzleClose
    public void uiPuzzleCloseAudio () {
        PlayUISound(uiPuzzleClose);
    }

    //uiSuccessPassPuzzle 
    public void uiSuccessPassPuzzleAudio () {
        PlayUISound(uiSuccessPassPuzzle);
    }

    //uiAchieveGet audio 
    public void uiAchieveGetAudio () {
        PlayUISound(uiAchiceveGet);
    }

    //uiBtnMachine audio 
    public void uiBtnMachineAudio () {
        PlayUISound(uiBtnMachineSound);
    }

    //uiBtnDigital audio 
    public void uiBtnDigitalAudio () {
        PlayUISound(uiBtnDigitalSound);
    }

    //sound for dragStn
    public void dragStnAudio () {
        PlayUISound(dragStn);
    }

    //dragfail audio 
    public void dragStnWrongAudio () {
        PlayUISound(dragStnWrong);
    }

    //dragRight audio
    public void dragStnRightAudio () {
        PlayUISound(dragStnRight);
    }

    public void getStnAudio () {
        // Needs LevelLoader.instance. In the level equal to Config.HorrleStoryLevel, picking up
        // uses horriblePickUpStn instead.
        if (LevelLoader.instance.level == Config.HorrleStoryLevel)
        {
            PlayUISound(horriblePickUpStn);
        }
        else
        {
            PlayUISound(pickUpStn);
        }
    }

    //play menu btn click audio
    public void menuBtnClickAudio () {
        PlayUISound(menuBtnClick);
    }

    //audio play UI source 
    public void PlayUISound (AudioClip clip) {
        if (isMute)
        {
            return;
        }
        // PlayOneShot lets several UI clips overlap on one source without replacing its clip.
        uiSource.PlayOneShot(clip);
    }

    //change play method according to different types
    public void PlayCutSceneAudio (CS_AUDIO_TYPE csAudioType) {
        if (isMute)
        {
            return;
        }
        
        //audio clip 
        AudioClip targetClip = null;

        //choose clip 
        switch (csAudioType)
        {
            case CS_AUDIO_TYPE.LEVEL_6 : 
                targetClip = LEVEL_6;
                break;
            case CS_AUDIO_TYPE.LEVEL_9  : 
                targetClip = LEVEL_9;
                break;
            case CS_AUDIO_TYPE.LEVEL_10_1 : 
                targetClip = LEVEL_10_1;
                break;
            case CS_AUDIO_TYPE.LEVEL_10_2 :
                targetClip = LEVEL_10_2;
                break;
            // Enum and field names differ here: LEVEL_11_1 plays LEVEL_11 and LEVEL_18_1 plays
            // LEVEL_18.
            case CS_AUDIO_TYPE.LEVEL_11_1 : 
                targetClip = LEVEL_11;
                break;
            case CS_AUDIO_TYPE.LEVEL_12_1 :
                targetClip = LEVEL_12_1;
                break;
            case CS_AUDIO_TYPE.LEVEL_12_2 :
                targetClip = LEVEL_12_2;
                break;
            case CS_AUDIO_TYPE.LEVEL_18_1 : 
                targetClip = LEVEL_18;
                break;
            case CS_AUDIO_TYPE.LEVEL_123 : 
                targetClip = LEVEL_123;
                break;
            case CS_AUDIO_TYPE.LEVEL_11_2 : 
                targetClip = LEVEL_11_2;
                break;
            case CS_AUDIO_TYPE.LEVEL_16_1 : 
                targetClip = LEVEL_16_1;
                break;
            case CS_AUDIO_TYPE.LEVEL_16_2 : 
                targetClip = LEVEL_16_2;
                break;   
        }

        // An enum value without a case leaves targetClip null, so nothing plays.
        if (targetClip != null)
        {
            PlaySingleSound(targetClip);
        }
    }

    //to play loop sound 
    public void PlayLoopSound (AudioClip clip) {
        if (isMute)
        {
            return;
        }
        // Replaces whatever clip efxSource held, so only one loop runs at a time.
        efxSource.clip = clip;
        efxSource.Play();
        efxSource.loop = true;
    }

    //stop playing loop sound 
    public void StopPlayLoop () {
        efxSource.Stop ();
        efxSource.loop = false;
    }

    //to play single sound 
    public void PlaySingleSound (AudioClip clip) {
        if (isMute)
        {
            return;
        }
        print ("####### efx play one shot ");
        efxSource.PlayOneShot(clip);
    }

    //open door audio 
    public void OpenDoorAudio () {
        PlaySingleSound (openDoor);
    }

    //open password audio 
    public void OpenPassWordAudio () {
        PlaySingleSound (passwordCorrect);
    }

    //autdio success
    public void successAudio () {
        PlaySingleSound(normalSuccessAudio);
    }
    
    //failed audio 
    public void failAudio () {
        PlaySingleSound(normalFailAudio);
    }

    //guitar Successaudio 
    public void GuitarLevelSuccessAudio () {
        PlaySingleSound (guitarlevelSuccessAudio);
    }

    //impossible room fail audio 
    public void ImpossibleRoomLevelFailAudio () {
        PlaySingleSound (impossibleRoomFailAudio);
    }

    //method to use 
    public void OpenDoor () {
        PlaySingleSound (openDoor);
    }

    //mix machine SCON
    public void mixMahcineRun () {
        PlaySingleSound (mixMachine);
    }

    IEnumerator ResetWalkAudio()
    {
        yield return new WaitForSeconds(delay);
        playingWalk = false;
    }

    //click sound 
    public void PlayClickSound (float tmpDelay) {
        // Starts the LEVEL_123 loop only if none is running and stops it after tmpDelay seconds.
        // Calls during that time are ignored and do not extend it.
        if (!playingKeyboardClick) {
            PlayLoopSound (LEVEL_123);
            playingKeyboardClick = true;
            StartCoroutine (ResetKeyboardAudio(tmpDelay));
        }
    }

    //keyboard reset audio 
    IEnumerator ResetKeyboardAudio (float tmpDelay) {
        yield return new WaitForSeconds(tmpDelay);
        playingKeyboardClick = false;
        StopPlayLoop ();
    }

    //touch door 
    public void itemTouch (AudioClip targetClip) {
        print ("play sound");
        // Reading targetClip.name for the log means a null clip throws NullReferenceException
        // before any sound.
        print (string.Format(" the value targetClip is : {0}" , targetClip.name));
        if (!playingItemTouch)
        {
            playingItemTouch = true;
            PlaySingleSound(targetClip);
        }
        StartCoroutine(ResetItemTouchAudio());
    }

    IEnumerator ResetItemTouchAudio()
    {
        yield return new WaitForSeconds(delay);
        playingItemTouch = false;
    }

    //guitar play 
    public void PlayGuitar (int inputIndex) {
        if (!playingGuitar)
        {
            playingGuitar = true;
            // inputIndex 1 plays guitarLineList[0]; 0 or a value above the list count throws
            // ArgumentOutOfRangeException.
            PlaySingleSound(guitarLineList[inputIndex - 1]);
        }
        StartCoroutine(ResetGuitarAudio());
    }

    IEnumerator ResetGuitarAudio()
    {
        // Guitar strings use the shorter 0.5 s guard instead of the 1.2 s delay.
        yield return new WaitForSeconds(guitarDelay);
        playingGuitar = false;
    }

    //touch Cat, 這邊改成會抓ｌｉｓｔ裡面的　ｌｅｎｇｔｈ
    public void TouchCat()
    {
        if (!playingTouchCat)
        {
            playingTouchCat = true;
            PlaySingleSound(catAudioClipList[UnityEngine.Random.Range(0, catAudioClipList.Count)]);
            // Here the reset starts only when a clip actually plays, so the guard lasts exactly
            // 1.2 s from that clip.
            StartCoroutine(ResetTouchCatAudio());
        }
    }

    IEnumerator ResetTouchCatAudio()
    {
        yield return new WaitForSeconds(delay);
        playingTouchCat = false;
    }

    //operatite refrigera audio 
    public void OperateFrigeraAudio (bool isOpen) {
        if (!playingOperateRefrigera)
        {
            playingOperateRefrigera = true;
            if (isOpen)
            {
                PlaySingleSound(openFrigre);
            }
            else {
                PlaySingleSound (closeFrigre);
            }
            
        }
        // Open and close share one flag, so a close within 1.2 s of an open stays silent.
        StartCoroutine(ResetFrigeraAudio());
    }

    IEnumerator ResetFrigeraAudio()
    {
        yield return new WaitForSeconds(delay);
        playingOperateRefrigera = false;
    }

    //touch door success, relate to passwork -- door is open 
    public void PasswordCorrect () {
        // Plays the same clip as OpenPassWordAudio, but throttled by its own flag.
        if (!playingPasswordCorrect)
        {
            playingPasswordCorrect = true;
            PlaySingleSound(passwordCorrect);
        }
        StartCoroutine(ResetPasswordCorrectAudio());
    }

    IEnumerator ResetPasswordCorrectAudio()
    {
        yield return new WaitForSeconds(delay);
        playingPasswordCorrect = false;
    }
}
