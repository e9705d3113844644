/*
 * Popup that shows a text: Init writes the string into descText and also uses it as the Localize
 * term. With isIAmBack it hides the OK button, unfreezes the PlayerMovement on the Player-tagged
 * object at once, and closes itself after 1.5 s.
 */
using System.Collections;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ShowInfoPopup : BaseUIGameController
{
    public Button okBtn;

    public Text descText;

    public Localize myLoc;

    private bool isNoTimeScale;


    public void OnEnable()
    {
        base.OnEnable();
    }

    public void OnDisable()
    {
        base.OnDisable();
    }

    private void Start()
    {
        // closeBtn is inherited from BaseUIGameController.
        closeBtn.onClick.AddListener(delegate
        {
            Close(true, false, 0.01f, false, true, null, false);
        });
    }

    public void Init(string _desc, bool isIAmBack = false)
    {
        descText.text = _desc;
        myLoc.Term = _desc;
        if (isIAmBack == true)
        {
            print(" i am in special i am back");
            okBtn.gameObject.SetActive(false);
            StartCoroutine(waitMoment());
            GameObject player = GameObject.FindWithTag("Player");
            if (player != null)
            {
                player.GetComponent<PlayerMovement>().playerFreeze = false;
            }
        }


        isNoTimeScale = isIAmBack;
       
    }

    IEnumerator waitMoment()
    {
        yield return new WaitForSeconds(1.5f);
        Close(true, false, 0.01f, false, true, null, false);
        
    }
}
