/*
 * Counts totalTime down by frame time and shows it with two decimals. At zero, it starts the
 * Board's fail ending and calls activeDirection with 9, once. Both targets are found by tag in
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDownControl : MonoBehaviour
{
    /// <summary>
    /// 目标时间
    /// </summary>
    public float totalTime = 120f;

    /// <summary>
    /// 显示的 Text
    /// </summary>
    public Text myTimerText;

    /// <summary>
    /// 对应玩法失败时的播放背景音乐
    /// </summary>
    private Board myBoard;
    public bool isOver = false;

    private AchievementController myAchieve;

    // Use this for initialization
    void Start()
    {
        myBoard = GameObject.FindWithTag("Board").GetComponent<Board>();
        myAchieve = GameObject.FindWithTag("Achievement").GetComponent<AchievementController>();
    }

    void Update()
    {
        if (isOver)
            return;

        if (totalTime > 0)
        {
            totalTime -= Time.deltaTime;
            // Clamped at zero so the text never goes negative: 0.01 minus a 0.02 frame shows 0.00,
            // and the failure fires on the next frame.
            totalTime = totalTime > 0 ? totalTime : 0;
            myTimerText.text = totalTime.ToString("F2");
        }
        else
        {
            totalTime = 0;
            // isOver stops all later Update work, so the fail path runs a single time.
            isOver = true;
            myBoard.StartFailFinish();
            myAchieve.activeDirection(9);
        }
    }
}
