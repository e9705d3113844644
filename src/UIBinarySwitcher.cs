/*
 * Each button click swaps which of two GameObjects is shown and flips an on/off flag, read as 1 or
 * 0 through MyValue. The parent BinaryGameController is then asked to recompute its score.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIBinarySwitcher : MonoBehaviour
{

    Button myButton;
    public GameObject activeGo;
    public GameObject deactiveGo;

    private bool isOn;

    public BinaryGameController myController;

    // Use this for initialization
    void Start()
    {
        activeGo.SetActive(false);
        deactiveGo.SetActive(true);
        myButton = GetComponent<Button>();
        myButton.onClick.AddListener(OnClick);

        myController = transform.GetComponentInParent<BinaryGameController>();
    }

    public int MyValue
    {
        get
        {
            if (isOn)
                return 1;
            else
                return 0;
        }
    }


    public void OnClick()
    {
        activeGo.SetActive(!activeGo.activeSelf);
        deactiveGo.SetActive(!deactiveGo.activeSelf);
        // The flag is flipped before UpdateScore, so the controller reads the new value.
        isOn = !isOn;

        myController.UpdateScore();
    }
}
