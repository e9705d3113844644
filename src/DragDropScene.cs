/*
 * Lets the player drag an inventory prop onto something in the room. Pointer down remembers the
 * prop's local position, and dragging makes it follow the mouse at z = 0. On release it checks
 * which collider lies under the mouse. If that collider has a DragTarget that accepts this
 * object's name, the prop is removed from GameUIView.itemList and destroyed. Otherwise it snaps
 * back to where the drag started.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A prop of the inventory, dropped on a DragTarget in the room to use it there.
/// </summary>
public class DragDropScene : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    private Vector3 startPosition;

    public void OnPointerDown(PointerEventData eventData)
    {
        // The local position is saved so that a failed drop can return the prop exactly where it
        // was.
        startPosition = transform.localPosition;
        if (AudioManager.instance != null)
        {
            AudioManager.instance.dragStnAudio();
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(mousePos.x, mousePos.y, 0);
        // The world position is set first and then z is zeroed in local space, so the prop stays
        // on its parent's plane.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Collider2D hit = Physics2D.OverlapPoint(new Vector2(mousePos.x, mousePos.y));
        DragTarget target = hit != null ? hit.GetComponent<DragTarget>() : null;
        // The object's name is passed as the item name, so the prop must be named as the
        // DragTarget expects. A drop over empty space, or over a collider without a DragTarget,
        // counts as wrong.
        if (target != null && target.useItemToItem(name))
        {
            if (AudioManager.instance != null)
            {
                AudioManager.instance.dragStnRightAudio();
            }
            deleteProp();
        }
        else
        {
            if (AudioManager.instance != null)
            {
                AudioManager.instance.dragStnWrongAudio();
            }
            // back to its place on the left
            transform.localPosition = startPosition;
        }
    }

    public void deleteProp()
    {
        GameObject.FindWithTag("UI").GetComponent<GameUIView>().itemList.Remove(this);
        Destroy(gameObject);
    }
}
