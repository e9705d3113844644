/*
 * Turns a hit on a room object into its effect, chosen by itemType in Hit. Picked-up items go into
 * GameUIView's props under the item's own name and then hide themselves. Novel parts add their
 * name to Board.hasFindNovel, which the NovelOpen case later passes to the novel panel. DeadGirl
 * ends the level through Board.StartFinish. Every type without a case of its own toggles the
 * objects in changeGoList.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A thing in a room that the player operates. Hit acts by itemType.
/// </summary>
public class Item : MonoBehaviour
{
    public Item_type itemType;
    public TriggerPlayerOperateCategory triggerPlayerCategory;

    [Header("Hit 时切换状态的 go（如解谜面板）")]
    public List<GameObject> changeGoList;

    public AudioClip targetClip;

    [Header("NovelOpen 打开的面板")]
    public NovelManager novelManager;

    public void changeGoListState()
    {
        changeGoList.ForEach(x => {
            // Each object is flipped on its own, so a list mixing shown and hidden objects swaps
            // which ones are visible.
            x.SetActive(!x.activeSelf);
        });
    }

    public void playTargetAudio()
    {
        if (AudioManager.instance != null && targetClip != null)
        {
            AudioManager.instance.itemTouch(targetClip);
        }
    }

    public void getNovelPart()
    {
        // The name is recorded on the Board so that a later NovelOpen item can pass the list to
        // NovelManager.checkFind.
        GameObject.FindWithTag("Board").GetComponent<Board>().hasFindNovel.Add(name);
        GameObject.FindWithTag("UI").GetComponent<GameUIView>().addProp(name);
    }

    public void itemTypeGetCanOperate(bool isGetNow)
    {
        // The type is changed to GetItem for good. A later Hit on this item therefore always picks
        // it up, even when isGetNow is false now.
        itemType = Item_type.GetItem;
        if (isGetNow)
        {
            Hit();
        }
    }

    public void itemTypeGetCanOperateIsRight()
    {
        itemTypeGetCanOperate(true);
    }

    public void Hit()
    {
        switch (itemType)
        {
            case Item_type.GetItem:
                getItem();
                break;
            case Item_type.GetItemAndWearCrown:
                getItem();
                GameObject.FindWithTag("Player").GetComponent<PlayerMovement>().wearCrown();
                break;
            case Item_type.NovelPart:
                getNovelPart();
                break;
            case Item_type.NovelOpen:
                // backClick on the panel unfreezes the player.
                novelManager.checkFind(GameObject.FindWithTag("Board").GetComponent<Board>().hasFindNovel);
                novelManager.gameObject.SetActive(true);
                GameObject.Find("Player").GetComponent<PlayerMovement>().playerFreeze = true;
                break;
            case Item_type.DeadGirl:
                GameObject.FindWithTag("Board").GetComponent<Board>().StartFinish();
                break;
            case Item_type.Switch:
                // This case needs a Switch component on the same object. Its target is toggled,
                // not just shown.
                GameObject target = GetComponent<Switch>().switchTarget;
                target.SetActive(!target.activeSelf);
                break;
            case Item_type.AchievementTrigger:
                GetComponent<UIAchievementTrigger>().TriggerAchievement();
                break;
            case Item_type.None:
                break;
            // Types with no case here, for example ShowNextGo, end up toggling changeGoList.
            default:
                changeGoListState();
                break;
        }
    }

    // The prop of this name goes into the inventory and the item leaves the room.
    private void getItem()
    {
        // GameUIView.addProp shows the hidden prop child whose name matches this item's name and
        // adds it once to itemList. If no child has that name, nothing is added.
        GameObject.FindWithTag("UI").GetComponent<GameUIView>().addProp(name);
        if (AudioManager.instance != null)
        {
            AudioManager.instance.getStnAudio();
        }
        // The item is hidden in the room only after its prop has been added.
        gameObject.SetActive(false);
    }
}
