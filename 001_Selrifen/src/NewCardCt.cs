/*
 * Animates one card revealed from an opened pack. Start hides every notice and, when delay is
 * positive, waits that long before enabling Act. 初始化 must run first to store the card, whether it
 * is new and its dust. A click counts only while CPC is idle and names this card as next. The
 * click advances CPC and slides the card to edpos, then shows the rarity notice, the new-card
 * notice and, for positive dust, a dust message with the mask.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class NewCardCt : MonoBehaviour
{

    public Vector3 edpos;

    public CardPaskCt CPC;

    //抽到新牌
    public GameObject 新牌提示;

    public GameObject 稀有提示;

    public GameObject 史诗提示;

    public GameObject 传说提示;

    public GameObject CardMask;

    public Text 粉尘提示;

    public UICardCommonForm CARD;

    bool NC = false;

    internal dCard Mod;

    int 粉尘 = 0;

    public AudioSource AS;

    public bool 是否有梅基buff = false;

    public Animator Act;

    public float delay;

    void Start()
    {
        新牌提示.SetActive(false);

        稀有提示.SetActive(false);

        史诗提示.SetActive(false);

        传说提示.SetActive(false);

        CardMask.SetActive(false);

        StartCoroutine(Goal());
    }

    /// <summary>
    /// When delay is zero or less the coroutine ends at once and Act is left as it was.
    /// </summary>
    IEnumerator Goal()
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        else
        {
            yield break;
        }
        Act.enabled = true;
    }

    //存储卡牌模版
    public void 初始化(dCard cmod, bool newcard, int dust)
    {
        Mod = cmod;
        NC = newcard;
        粉尘 = dust;
        CARD.Refresh(cmod.ID, 0);
    }

    void OnMouseDown()
    {
        //显示下一个，并且移动自身
        if (CPC.动画中) return;
        if (CPC.NextCardGo != this) return;
        CPC.NextCard();
        StartCoroutine(点击后动画(0.33333f));

        // After NextCard, if the card now due is the element at index 4, it is also played with a
        // 1-second run, so it reveals without needing its own click.
        if (CPC.NextCardGo == CPC.Cards[4] && CPC.NextCardGo != null)
        {
            CPC.NextCardGo.StartCoroutine(
            CPC.NextCardGo.点击后动画(1f));
        }
    }

    IEnumerator 点击后动画(float delay)
    {
        Vector3 stpos = transform.localPosition;
        float dt = delay;
        AS.enabled = true;

        while (dt > 0f)
        {
            // t = dt/delay falls from 1 to 0, so the card moves from where it started toward
            // edpos.
            transform.localPosition = Vector3.Slerp(edpos, stpos, dt/delay);
            dt -= Time.deltaTime;
            yield return 0;
        }

        transform.localPosition = edpos;

        // Only legendary, epic and rare have a notice; any other rarity shows none.
        switch (Mod.稀有度)
        {
            case 卡牌稀有度.传说:
                传说提示.SetActive(true);
                break;
            case 卡牌稀有度.史诗:
                史诗提示.SetActive(true);
                break;
            case 卡牌稀有度.稀有:
                稀有提示.SetActive(true);
                break;
        }
        dt = 0.3333f;

        // Only the 1-second run passes this test, so the shop request flag clears and OK appears
        // together with the last card's reveal.
        if (delay > 0.9f)
        {
            ShopControl.Instance.isRequesting = false;
            CPC.OK.gameObject.SetActive(true);
        }
        while (dt > 0f)
        {
            // dt*3 falls from about 1 to 0, so the notices shrink from 3x to 1.5x over a third of
            // a second.
            传说提示.transform.localScale = Vector3.one * Mathf.Lerp(1.5f, 3f, dt * 3f);
            稀有提示.transform.localScale = Vector3.one * Mathf.Lerp(1.5f, 3f, dt * 3f);
            史诗提示.transform.localScale = Vector3.one * Mathf.Lerp(1.5f, 3f, dt * 3f);
            dt -= Time.deltaTime;
            yield return 0;
        }

        传说提示.transform.localScale = Vector3.one * 1.5f;
        稀有提示.transform.localScale = Vector3.one * 1.5f;
        史诗提示.transform.localScale = Vector3.one * 1.5f;

        新牌提示.gameObject.SetActive(NC);

        dt = 0.2f;
        while (dt > 0f)
        {
            新牌提示.transform.localScale = Vector3.one * Mathf.Lerp(1f, 2f, dt * 5f);
            dt -= Time.deltaTime;
            yield return 0;
        }

        新牌提示.transform.localScale = Vector3.one;

        if (粉尘 > 0)
        {

            System.Text.StringBuilder b = new System.Text.StringBuilder();
            b.Append(粉尘.ToString());

            // For example, 粉尘 = 40 gives "40", and Player.显示粉尘文本(40, 1) is appended only when the
            // ratio is positive.
            if (Player.粉尘收益比例 > 0)
            {
                b.Append(Player.显示粉尘文本(粉尘, 1));
            }

            粉尘提示.text = UITool.添加换行符(LanguageTool.GetTextByKey("卡牌超出上限", b));
            CardMask.SetActive(true);
        }
    }

}
