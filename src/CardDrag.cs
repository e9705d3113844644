using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A card of CardManager or EightQueen. Dropped over a FrameDad it goes into that frame.
/// </summary>
public class CardDrag : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        // While held, the card sits under the puzzle panel, out of its frame.
        transform.SetParent(GetComponentInParent<BaseUIGameController>().transform, true);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(mousePos.x, mousePos.y, 0);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Collider2D hit = Physics2D.OverlapPoint(new Vector2(mousePos.x, mousePos.y));
        if (hit != null && hit.GetComponent<FrameDad>() != null)
        {
            transform.SetParent(hit.transform, false);
            transform.localPosition = Vector3.zero;
            // EightQueen has no CardManager; it checks by itself every second.
            CardManager manager = GetComponentInParent<CardManager>();
            if (manager != null)
            {
                manager.checkResult();
            }
        }
    }
}
