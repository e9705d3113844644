using UnityEngine;
using UnityEngine.UI;

public class TmpChangeNewLine : MonoBehaviour
{
    private Text myText;
    // Start is called before the first frame update
    void Start()
    {
        myText=GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame so "<br>" in text set later still breaks lines.
        myText.text=myText.text.Replace("<br>","\n");
    }
}
