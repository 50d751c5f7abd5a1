using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drags the war map sideways; on release a drag past m_pageDistance turns the page, a shorter one springs back.
/// </summary>
public class WarMapDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Callback m_keepPageCall;
    public Callback m_pageDownCall;
    public Callback m_pageUpCall;
    public float m_pageDistance = 100f;
    private Vector2 m_startPos;

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_startPos = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.localPosition += new Vector3(eventData.delta.x, 0, 0);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        float dx = eventData.position.x - m_startPos.x;
        Callback call = dx < -m_pageDistance ? m_pageUpCall : dx > m_pageDistance ? m_pageDownCall : m_keepPageCall;
        if (call != null)
        {
            call();
        }
    }
}
