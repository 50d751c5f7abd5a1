/*
 * Stores the RectTransform's anchored x when a drag begins and ends. On drag end it snaps the
 * anchored x back to 0 and keeps y. OnDrag is empty, so this component does not move the rect
 * while a drag is in progress.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoveWorldMap : MonoBehaviour, IDragHandler, IEndDragHandler,IBeginDragHandler
{
    private RectTransform mapRect;
    float beginX;
    float endX;
    // Use this for initialization
    void Start()
    {
        mapRect = GetComponent<RectTransform>();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        endX = mapRect.anchoredPosition.x;
        mapRect.anchoredPosition = new Vector2(0f, mapRect.anchoredPosition.y);
        mapRect.anchoredPosition = new Vector2(0f, mapRect.anchoredPosition.y);
    }

    public void OnDrag(PointerEventData eventData)
    {
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        beginX = mapRect.anchoredPosition.x;
    }
}
