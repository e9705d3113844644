/*
 * Shows and hides a language panel and can cycle through SetLanguage entries, keeping only the
 * chosen one active and applying it. Start caches the list count, wires the button to toggle the
 * panel and hides it at first.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine;
using I2.Loc;

public class ChangelanguageController : MonoBehaviour
{
    public Button changeLangBtn;
    public List<SetLanguage> allLangList;
    public int currentIndex = 0;
    public int langCount;

    public LanguageSource myLangSource;

    public GameObject languagePanel;
    // Start is called before the first frame update
    void Start()
    {
        // Taken once at Start, so later changes to the list do not affect cycling.
        langCount = allLangList.Count;

        changeLangBtn.onClick.AddListener(getLanguageShow);
        foreach(SetLanguage go in allLangList)
        {
            print(go._Language);
        }
        languagePanel.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        
    }


    void clickChangeLang()
    {

        // Wraps to 0 after the last entry: with 3 languages, index 2 becomes 0.
        currentIndex = (currentIndex + 1) < langCount ?  currentIndex + 1:0;
        activeIndexGo(currentIndex);

    }

    public void getLanguageShow()
    {
        if (!languagePanel.activeSelf)
        {
            languagePanel.SetActive(true);
        }
        else
        {
            languagePanel.SetActive(false);
        }
    }

    public void closeLanguage()
    {
        // The panel is hidden 0.15 seconds later rather than at once.
        StartCoroutine(waitAMomentClose());
    }

    IEnumerator waitAMomentClose()
    {
        yield return new WaitForSeconds(.15f);
        languagePanel.SetActive(false);
    }
    public void userChooseLanguage()
    {
        PlayerPrefs.SetInt("userChooseLanguage", 1);
    }


    public void activeIndexGo(int inputIndex)
    {

        // Every entry is deactivated first so only the chosen one stays active; inputIndex must be
        // within the list range.
        foreach(SetLanguage go in allLangList)
        {
            go.gameObject.SetActive(false);
        }

        allLangList[inputIndex].gameObject.SetActive(true);
        allLangList[inputIndex].ApplyLanguage();

        
    }
}
