/*
 * A deck slot creates its card view under the cardNode child on Awake and passes drag start and
 * end to callbacks set by its owner. It also runs two coroutine animations on that card. Both
 * animations end with the card's localPosition at zero, which is the card's rest spot.
 */
using UnityEngine;
using System.Collections;
using System;

public class BoxDeckCardCtl : MonoBehaviour {
    public UICardCommonForm card;
    internal Action<BoxDeckCardCtl> OnBeginDarg;
    internal Action<BoxDeckCardCtl> OnEndDarg;

    void Awake()
    {
        card = UITool.生成对象(CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm"), transform.Find("cardNode")).GetComponent<UICardCommonForm>();
    }
	void Start () {
	}
	
	void Update () {
	}

    public void BeginDrag()
    {
        // The slot passes itself so one handler can serve many slots.
        OnBeginDarg(this);
    }
    public void EndDrag()
    {
        OnEndDarg(this);
    }
    internal int CardID;
    internal void 获得新卡动画(Vector3 position,float 延迟)
    {
        card.transform.position = position;
        StartCoroutine(moveback(延迟));
    }
    IEnumerator moveback(float 延迟)
    {
        card.transform.localScale = Vector3.zero;
        yield return new WaitForSeconds(延迟);
        // The start point is read in local space after the delay, from the world position set
        // earlier.
        Vector3 stpos = card.transform.localPosition;
        float movetime = 0.5f;
        while (movetime > 0)
        {
            yield return 0;
            movetime -= Time.deltaTime;
            // With t = movetime*2 going from 1 to 0, scale grows from 0 to 1 and position moves
            // from stpos to zero. The lift term Lerp(120, 0, |movetime*4-1|) peaks at 120 when
            // movetime is 0.25.
            card.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, movetime * 2);
            card.transform.localPosition = Vector3.Lerp(Vector3.zero, stpos, movetime * 2) + Vector3.up *
                Mathf.Lerp(120, 0, Mathf.Abs(movetime * 4 - 1));
        }
        card.transform.localScale = Vector3.one;
        card.transform.localPosition = Vector3.zero;
    }

    internal void 自动放入()
    {
        StartCoroutine(movedown());
    }

    IEnumerator movedown()
    {
        float movetime = 0.3333f;
        Vector3 endpos = Vector3.down*400;
        while (movetime > 0)
        {
            yield return 0;
            movetime -= Time.deltaTime;
            // movetime*3 falls from about 1 to 0 in a third of a second, so the card slides from
            // the origin to 400 units down.
            card.transform.localPosition = Vector3.Slerp(endpos, Vector3.zero, movetime * 3);
        }
        // The card is hidden first, then returned to the origin for reuse.
        card.gameObject.SetActive(false);
        card.transform.localPosition = Vector3.zero;
    }
}
