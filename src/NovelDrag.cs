/*
 * Lets a card be dragged by pointer: pressing shrinks it and moves it under the root UI, dragging
 * makes it follow the mouse, and releasing over an object named "Grid" moves it into the grid and
 * asks the NovelManager on the root UI to check the card order.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NovelDrag : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    private GameObject grid;
    [SerializeField]
    private GameObject currentRootUI;

    private NovelManager manager;

    // Start is called before the first frame update
    void Start()
    {
       manager = currentRootUI.GetComponent<NovelManager>(); 
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        transform.localScale = new Vector3(0.7f,0.7f,0.7f);
        transform.parent = currentRootUI.transform;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.localScale = new Vector3(1,1f,1f);
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Casts downward from the release point; a miss leaves the card under the root UI at the
        // spot where it was dropped.
        RaycastHit2D hit = Physics2D.Raycast(new Vector3(mousePos.x,mousePos.y,0),-Vector2.up);
        // 卡级到了格子
        if (hit.collider != null && hit.collider.gameObject.name == "Grid"){ 
            transform.parent = grid.transform;
            manager.checkResult();
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(mousePos.x,mousePos.y,0);
        transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,0);
    }
}
