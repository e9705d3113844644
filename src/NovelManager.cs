/*
 * Holds the card-ordering puzzle: the order is read from the grid's children, compared with
 * correctOrder, and a win object is shown when they match. checkFind sets which card parts are
 * visible, and the back button closes this panel, unfreezes the player and, once the puzzle is
 * finished, starts the board's finishing step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class NovelManager : MonoBehaviour
{  
       public GameObject grid;
        private bool isCorrect;
        // all 所有函数的东西
        public List<string> correctOrder = new List<string> {"card1", "card2", "card3", "car4", "card5"};
        public List<string> totalCard = new List<string> {"card1", "card2", "card3", "car4", "card5", "card6"};

        public GameObject winGo;
        public Button backButton;

        // 当前卡片找到了没有的 字典

        public Dictionary<string, bool> isFindDic = new Dictionary<string, bool>();

        public bool isFinish;
        private Board myBoard; // 用于搞棋盘的收尾工作
        /// <summary>
        /// Marks every card in totalCard as not found.
        /// </summary>
        void Awake() {
            totalCard.ForEach(i => {
                isFindDic[i] = false;
            });
        }

       [Header("所有的 novel part")]
        public List<GameObject> cardPartList = new List<GameObject>();
        void Start()
        {
            if (backButton != null) {
                backButton.onClick.AddListener(backClick);
            }

        }

        // 返回前一个界面
        public void backClick() {
            print("back is click");
            gameObject.SetActive(false);
            GameObject.Find("Player").GetComponent<PlayerMovement>().playerFreeze = false;

            if (isFinish) {
                GameObject.Find("Board").GetComponent<Board>().StartFinish();
            }
        }

        // 用于做 卡片的显示
        public void checkFind(List<string> hasFindNovel) {
            print("check find");
            print($" the value hasFindNovel is : {hasFindNovel.Count}");
            if (hasFindNovel.Count > 0) {
                print(hasFindNovel[0]);
            }
            // Only turns matching parts on; parts already active stay active even if they are
            // absent from the list.
            foreach(GameObject go in cardPartList) {
                print($" the value go name is : {go.name}");
                if (hasFindNovel.Contains(go.name)) {
                    go.SetActive(true);
                }
            }
        }


        public void checkResult() {
            List<string> curOrder = new List<string>();
            foreach(Transform child in grid.transform) {
                print(child.name);
                curOrder.Add(child.name);
            }

            // Compares only the first correctOrder.Count children in sibling order, and extra
            // children are ignored. With children card1 and card2, the check at i = 2 finds no
            // child, hides winGo and returns.
            for (int i = 0; i < correctOrder.Count; i++) {
                if (curOrder.Count > i && curOrder[i] == correctOrder[i]) {
                    continue;
                } else { 
                    winGo.SetActive(false);
                    return;
                }
            }

            winGo.SetActive(true);
            isFinish = true;
        }



}
