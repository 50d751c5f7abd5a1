/*
 * Forwards drag and end-drag events on this object to CardControl, which moves pages with the
 * drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragMovePage : MonoBehaviour, IDragHandler ,IEndDragHandler {

    public void OnDrag(PointerEventData eventData)
    {
        CardControl.Instance.DragWithPage(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        CardControl.Instance.DragWithPageEnd();
    }
}
