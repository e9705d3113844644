/*
 * Swings a Slider back and forth between 0 and 9.9 every frame until stop() freezes it, and
 * exposes its whole-number part as a digit. For ChangeSpeedAndRange lines, resetRandomValue places
 * and sizes a target image, sets the speed, and records the target span as track fractions that
 * isInRightPlace checks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LineManager : MonoBehaviour
{
    public LineCategory lineCategory;
    public Slider mySlider;
    public float speed = 1f;
    int currentValue;

    bool isRightRoad = true;
    public bool isStop;

    public RectTransform currentTargetImage;

    [Header("处理Wi-fi那一关的细节问题")]
    public List<float> valueRangeList = new List<float> { 0.4f, 0.3f, 0.2f, 0.15f, 0.1f };
    public List<int> speedList = new List<int> { 3, 4, 5, 6, 7 };

    public float minValue;
    public float maxValue;

    public int mySliderValue
    {
        get
        {
            // The cast truncates, so a slider value of 6.8 reads as 6.
            return (int)mySlider.value;
        }
    }

    // Use this for initialization
    void Start()
    {
        mySlider = GetComponent<Slider>();
        if (lineCategory == LineCategory.ChangeSpeedAndRange)
        {
            resetRandomValue(0);
        }
    }

    public void stop()
    {
        isStop = true;
    }

    public void restart()
    {
        isStop = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (isStop)
            return;

        float step = Time.deltaTime * speed;

        if (isRightRoad)
        {
            // Near either end, the slider steps back instead of going past the limit and reverses,
            // which keeps the value inside 0 to 9.9.
            if (mySlider.value + step > 9.9)
            {
                mySlider.value -= step;
                isRightRoad = false;
            }
            else
                mySlider.value += step;
        }
        else
        {
            if (mySlider.value - step < 0.0f)
            {
                mySlider.value += step;
                isRightRoad = true;
            }
            else
                mySlider.value -= step;
        }
    }

    public bool isInRightPlace()
    {
        // minValue and maxValue are track fractions, so they are scaled by ten; for example, 0.25
        // to 0.45 accepts values strictly between 2.5 and 4.5.
        if (mySlider.value < maxValue * 10.0f && mySlider.value > minValue * 10.0f)
        {
            print("~~ is in right place");
            return true;
        }
        return false;
    }

    public void resetRandomValue(int inputIndex)
    {
        float valueRange = valueRangeList[inputIndex];
        // The upper bound leaves room for the span, so with index 0 (range 0.4) the start falls in
        // 0 to 0.6 and the end stays at or below 1; randomValue*300-150 maps 0..1 onto -150..150.
        float randomValue = UnityEngine.Random.Range(0.0f, 1.0f - valueRange);
        Vector3 currentV = currentTargetImage.localPosition;
        currentTargetImage.localPosition = new Vector3(randomValue * 300 - 150, currentV.y, currentV.z);
        currentTargetImage.sizeDelta = new Vector2(valueRange * 300, currentTargetImage.sizeDelta.y);

        minValue = randomValue;
        maxValue = randomValue + valueRange;

        // inputIndex must be valid in both lists; the defaults hold five entries each.
        speed = speedList[inputIndex];
    }

    public void dragImageInTargetArea()
    {

    }
}
