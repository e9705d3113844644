/*
 * Pause panel: continue and the background button hide it, restart loads the Main scene, home
 * loads the Home scene, and each of these resets Time.timeScale to 1. The sound button toggles
 * mute on the music and effects sources and swaps the on and off icons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingControl : MonoBehaviour
{
    public Button goOnBtn;
    public Button restartBtn;
    public Button homeBtn;
    public Button musicBtn;
    public bool isHasSound;


    public Button bgBtn;
    public GameObject hasSound;
    public GameObject noSound;

    private void Start()
    {
        goOnBtn.onClick.AddListener(goOnClick);
        restartBtn.onClick.AddListener(restartClick);
        homeBtn.onClick.AddListener(homeBtnClick);
        musicBtn.onClick.AddListener(changeSoundBtnClick);
        bgBtn.onClick.AddListener(goOnClick);
        if (BGManager.instance != null)
        {
            // isHasSound starts as the opposite of the music's mute flag, and the toggle at the
            // end of Start flips it back, so opening the panel reapplies the current state:
            // unmuted gives true, then false, and mute stays false.
            isHasSound = !BGManager.instance.myAudio.mute;
        } else
        {
            isHasSound = false;
        }
        changeSoundBtnClick();
    }

    public void goOnClick()
    {
        Time.timeScale = 1.0f;
        this.gameObject.SetActive(false);
    }

    public void restartClick()
    {
        Time.timeScale = 1.0f;
        SceneManager.LoadSceneAsync("Main");
    }

    public void homeBtnClick()
    {
        Time.timeScale = 1.0f;
        SceneManager.LoadSceneAsync("Home");
    }

    public void changeSoundBtnClick()
    {
        isHasSound = !isHasSound;
        if (BGManager.instance != null)
        {
            // After the toggle, isHasSound true means muted; the effects source is muted only when
            // BGManager exists, while changeAllSound always sets AudioManager.
            AudioManager.instance.efxSource.mute = isHasSound;
            BGManager.instance.myAudio.mute = isHasSound;
        }

        if (isHasSound)
        {
            hasSound.SetActive(false);
            noSound.SetActive(true);
            changeAllSound(true);
        } else
        {
            hasSound.SetActive(true);
            noSound.SetActive(false);
            changeAllSound(false);
        }
        
    }

    // mute music
    public void changeAllSound(bool hasIt)
    {
        if (BGManager.instance != null)
        {
            BGManager.instance.isMute = hasIt;
        }
        AudioManager.instance.isMute = hasIt;
    }
}
