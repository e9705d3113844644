/*
 * Shows one body-part object from each list, chosen by the digits of a code string, plus any
 * paired object whose passport equals the whole string. Start builds the combined list that
 * registerString uses to hide everything first, so Start must run before any call.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct PassportGoPair
{
    public string passport;
    public GameObject pairGo;

}

public class WifeBodyControl : MonoBehaviour
{
    public List<PassportGoPair> myPairList;
    public List<GameObject> headGoList;
    public List<GameObject> leftHandGoList;
    public List<GameObject> rightHandGoList;
    public List<GameObject> leftLegGoList;
    public List<List<GameObject>> allPartDoubleList;

    // Start is called before the first frame update
    void Start()
    {
        allPartDoubleList = new List<List<GameObject>>{headGoList,rightHandGoList,leftHandGoList,leftLegGoList};
    }

    void cancelActiveAll()
    {
        foreach (var secondList in allPartDoubleList)
        {
            foreach ( var item in secondList)
            {
                item.SetActive(false);
            }
        }

        foreach (var item in myPairList)
        {
            if (item.pairGo != null)
            {
                item.pairGo.SetActive(false);
            }
        }
    }

    public void registerString(string inputString)
    {
        cancelActiveAll();
        // Each of the first four characters is one digit, so "2013" shows head 2, left hand 0,
        // right hand 1 and left leg 3. A shorter string, a non-digit, or a digit past a list's end
        // throws.
        int headIndex = int.Parse(inputString[0].ToString());
        int leftHandIndex = int.Parse(inputString[1].ToString());
        int rightHandIndex = int.Parse(inputString[2].ToString());
        int leftLegIndex = int.Parse(inputString[3].ToString());
        //head
        headGoList[headIndex].SetActive(true);
        //leftHand
        leftHandGoList[leftHandIndex].SetActive(true);
        //right hand
        rightHandGoList[rightHandIndex].SetActive(true);
        //left Leg
        leftLegGoList[leftLegIndex].SetActive(true);
        // Matching uses the full string, so any characters after the fourth still count here, and
        // every pair with that passport is shown.
        foreach (var item in myPairList)
        {
            if (inputString == item.passport && item.pairGo != null)
            {
                item.pairGo.SetActive(true);
            }
        }
    }
}
