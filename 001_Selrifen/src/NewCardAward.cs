/*
 * Shows one card from a pack opening with its badges. 初始化 stores the card, a new-card flag and the
 * dust amount. A tap on 播放卡牌动画 then moves the card into place, pops the rarity and new-card
 * badges, shows the dust conversion if any, and asks getCard for its buttons. isGot lets each card
 * play only once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RalsaRa;
using ProtoBuf;
using UnityEngine.UI;

public class NewCardAward : MonoBehaviour
{
    public Vector3 edpos;
    public GetCard getCard;
    public GameObject 新牌提示;
    public GameObject 稀有提示;
    public GameObject 史诗提示;
    public GameObject 传说提示;
    public GameObject CardMask;
    public Text 粉尘提示;

    public UICardCommonForm CARD;

    bool NC;
    internal dCard Mod;
    int 粉尘;
    public AudioSource AS;

    public bool isGot = false;
    public Animator Act; 
    public float delay;
    void Start()
    {
        isGot = false;
        新牌提示.SetActive(false);

        稀有提示.SetActive(false);
        史诗提示.SetActive(false);
        传说提示.SetActive(false);

        CardMask.SetActive(false);
    }
    
    /// <summary>
    /// The Animator is enabled only after a positive delay. With delay 0 or less, the coroutine
    /// exits and the Animator stays as it was.
    /// </summary>
    System.Collections.IEnumerator Goal()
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

    /// <summary>
    /// Stores what the reveal needs and draws the card face by ID.
    /// </summary>
    public void 初始化(dCard cmod, bool newcard, int dust)
    {
        this.Mod = cmod;
        this.NC = newcard;
        this.粉尘 = dust;

        CARD.Refresh(cmod.ID, 0);
        
    }

    public void 播放卡牌动画()
    {
        if (getCard.动画中) return;
        if (isGot) return;
        StartCoroutine(Goal());
        StartCoroutine(点击后动画(0.33333f));
    }

    /// <summary>
    /// The parameter hides the delay field. dt / delay falls from 1 to 0, so Slerp moves the card
    /// from its current position to edpos.
    /// </summary>
    System.Collections.IEnumerator 点击后动画(float delay)
    {
        isGot = true;
        Vector3 stpos = transform.localPosition;
        float dt = delay;
        AS.enabled = true;
        while (dt > 0)
        {
            transform.localPosition = Vector3.Slerp(edpos, stpos, dt / delay);
            dt -= Time.deltaTime;
            yield return 0;
        }
        transform.localPosition = edpos;

        switch (this.Mod.稀有度)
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

        if (NC)
        {
            新牌提示.SetActive(true);
        }

        // The OK button and clearing isRequesting happen only for a delay above 0.9; 播放卡牌动画 passes
        // 0.33333, so that call skips them.
        dt = 0.3333f;
        if (delay > 0.9f)
        {
            ShopControl.Instance.isRequesting = false;
            getCard.OK.gameObject.SetActive(true);
        }
        while (dt > 0)
        {
            // dt * 3 runs from about 1 to 0, so the badges shrink from about 3x to 1.5x.
            传说提示.transform.localScale = Vector3.one * Mathf.Lerp(1.5f, 3f, dt * 3);
            稀有提示.transform.localScale = Vector3.one * Mathf.Lerp(1.5f, 3f, dt * 3);
            史诗提示.transform.localScale = Vector3.one * Mathf.Lerp(1.5f, 3f, dt * 3);
            dt -= Time.deltaTime;
            yield return 0;
        }
        传说提示.transform.localScale = Vector3.one *1.5f;
        稀有提示.transform.localScale = Vector3.one * 1.5f;
        史诗提示.transform.localScale = Vector3.one * 1.5f;

        if (粉尘 > 0)
        {
            StringBuilder dustSb = new StringBuilder();
            dustSb.Append(粉尘);
            if (Player.玩家数据.付费次数.ContainsKey(付费类型枚举.梅基的幻术盒))
            {
                // Adds the bonus in brackets, rounded up. For example, 50 dust with a 0.2 ratio
                // reads "50(10)".
                dustSb.Append("(").Append(Mathf.CeilToInt((float)(GameDatas.clientGameData.梅基幻术盒粉尘加成比例 * 粉尘))).Append(")");
            }

            // Unescape turns the literal \n into a line break.
            粉尘提示.text = System.Text.RegularExpressions.Regex.Unescape("卡牌超出上限\\n转换为粉尘" + UITool.添加颜色("79FF2CFF", dustSb.ToString()));
            CardMask.SetActive(true);

        }
        yield return new WaitForSeconds(0.5f);
        getCard.ShowBtn();
    }
}
