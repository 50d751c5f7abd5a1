/*
 * Builds an expression picker: a coroutine loads up to five expression sprites, creates one button
 * per expression name, then positions the scroll view on a later frame. A click passes the
 * expression name to m_sendExpressionCall if it has been set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIExpressionForm : MonoBehaviour {

	Transform m_transform;
    public Transform m_scrollView;
    GameObject m_expressionItem;

    /// <summary>
    /// The caller sets this; while it is null, clicks do nothing.
    /// </summary>
    public Action<string> m_sendExpressionCall = null;
    // Use this for initialization
	void Awake () 
    {
        m_transform = transform;
        m_expressionItem = CustomResources.GetPrefabByName("UI/Social/ExpressionItem");
        StartCoroutine(LoadAllSprite());
	}
    void Start()
    {
	}
    void Update()
    {
	}
    private IEnumerator LoadAllSprite()
    {
        // Indices 1 to 5 load paths such as "Sprites/Expression/&03_1"; a sprite name not starting
        // with "&" is skipped.
        for (int index = 1; index <= 5; ++index)
        {
            Sprite expressionSprite = UnitySingleton<ResourcesMgr>.Instance.Load<Sprite>(
                string.Format("Sprites/Expression/&0{0}_1", index),true);
            string pre = expressionSprite.name.Substring(0, 1);
            if (pre != "&")
            {
                continue;
            }
            int number = System.Convert.ToInt32(expressionSprite.name.Substring(1, 2));
            int moveIndex = System.Convert.ToInt32(expressionSprite.name.Substring(4, 1));
            // A sprite named "&03_1" gives the button name "&03", which is also the string sent on
            // click.
            string expressionName = expressionSprite.name.Substring(0, 3);
            Transform item = m_scrollView.Find(expressionName);
            if(item == null)
            {
                item = Instantiate(m_expressionItem).transform;
                item.name = expressionName;
                item.parent = m_scrollView;
                item.localScale = Vector3.one;
                item.localPosition = Vector3.zero;
                item.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    sendExpression(expressionName);
                });
            }
            UGUISpriteAnimation anim = item.GetComponent<UGUISpriteAnimation>();
            anim.SpriteFrames .Add(expressionSprite);
        }
        // Positioning runs only after this one-frame wait, so it happens on a later frame than the
        // items are created.
        yield return 0;
        updatePositon();
    }
    private void sendExpression(string expression)
    {
        if(m_sendExpressionCall != null)
        {
            m_sendExpressionCall(expression);
        }
    }
    private void updatePositon()
    {
        // The offset is half the gap between the parent's and the scroll view's heights: a parent
        // of 400 and a view of 600 give y = -100.
        float scrollViewHeight =
            (m_scrollView.parent.GetComponent<RectTransform>().sizeDelta.y - m_scrollView.GetComponent<RectTransform>().sizeDelta.y) / 2;  
        m_scrollView.transform.localPosition = new Vector3(0,scrollViewHeight,0); 
    }
}
