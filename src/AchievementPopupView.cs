/*
 * Popup that shows one achievement's title, description and image, plays the achievement sound
 * when it starts and removes itself through close. Init runs right after instantiation, before
 * Unity calls Start.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementPopupView : MonoBehaviour {

    //a Image variable for showing image
    public Image achieveImage;
    
    //achieve title text 
    public Text titleText;

    //achieve description text 
    public Text descText;
    
    //title setter 
    public string Title {
        set
        {
            titleText.text = value;
            // The same string also becomes the I2 Localize term, so the displayed text is looked
            // up as a localization key.
            titleText.gameObject.GetComponent<I2.Loc.Localize>().Term = value;
        }
    }

    //descrption setter 
    public string Desc {
        set
        {
            descText.text = value;
            descText.gameObject.GetComponent<I2.Loc.Localize>().Term = value;
        }
    }

    // Use this for initialization
    void Start () {
        if (AudioManager.instance != null)
        {
            AudioManager.instance.uiAchieveGetAudio();
        }
        StartCoroutine (startNumerator());
	}

    public void Init (string title , string desc , Sprite mySprite) {
        this.Title = title;
        this.Desc = desc;
        achieveImage.sprite = mySprite;
    }
    
    //delay for 3 sec 
    IEnumerator startNumerator () {
        yield return new WaitForSeconds (3f);
    }

    //press 
    public void close () {
        Destroy (gameObject);
    }
}
