/*
 * Runs the card-pack opening screen. Awake caches the buttons and pack sprite, puts a CardInPack
 * prefab under each of the five card slots, and loads the particle prefabs. OpenPack fills each
 * slot through CardInPack.RefreshCard, attaches effects by rarity, starts the animator, then calls
 * Refresh to price the buy-again buttons from ShopControl's current pack. OnEnable removes effects
 * left from an earlier opening, and the buy buttons hide the screen and send a
 * ReqBuyCardPackageMessage. CardPaskCt is a separate controller that reveals five NewCardCt after
 * a timed animator trigger and tilts the remaining cards as NextCard advances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardPackAni : MonoBehaviour
{
    /// <summary>
    /// Number of card slots. OpenPack indexes m_packCard with the incoming card arrays, so those
    /// arrays may hold at most five entries.
    /// </summary>
    public const int CardPackCount = 5;
    Transform[]       m_packCard         = new Transform[CardPackCount];
    Transform         m_transform;
    Animator          m_animator;
    bool              m_isPlay = true;
    GameObject        m_cardUI;
    Button            m_clostBtn;
    Button            m_goldBtn;
    Button            m_diamond;
    Button            m_shareFB;
    GameObject        m_whiteParticle;
    GameObject        m_blueParticle;
    GameObject        m_purpleParticle;
    GameObject        m_orangeParticel;
    GameObject        m_blueParticle1;
    GameObject        m_purpleParticle1;
    GameObject        m_orangeParticel1;
    SpriteRenderer    m_packBg;
    /// <summary>
    /// Set true by Play and cleared in OKend, so it is true while the opening screen is up.
    /// </summary>
    public bool IsPackAnimation;
    private void Awake()
    {
        m_transform = transform;
        m_animator = gameObject.GetComponent<Animator>();
        // These Find paths must match the prefab hierarchy; a renamed child makes Find return null
        // and the GetComponent call throw.
        m_clostBtn = transform.Find("button_panel/closeBtn").GetComponent<Button>();
        m_goldBtn = transform.Find("button_panel/goldBtn").GetComponent<Button>();
        m_diamond = transform.Find("button_panel/diamondBuy").GetComponent<Button>();
        m_packBg = transform.Find("cardbag/cardpack/cardpack_1").GetComponent<SpriteRenderer>();
        m_shareFB = transform.Find("ShareFB").GetComponent<Button>();

        UITool.生成对象(CustomResources.GetPrefabByName("UI/UIPrieceForm"), transform.Find("prieceNode"));
        m_cardUI = CustomResources.GetPrefabByName("CardInPack");
        for (int i = 0; i < CardPackCount; i++)
        {
            // Slots are the "card01 (2)" child of card_1 to card_5. The prefab instance is named
            // "card" because OpenPack and OnEnable look it up by that name.
            m_packCard[i] = m_transform.Find("card_" + (i + 1) + "/card01 (2)");
            GameObject card = Instantiate(m_cardUI);
            card.name = "card";
            card.transform.parent = m_packCard[i];
            card.transform.localPosition = Vector3.zero;
            card.transform.localRotation = Quaternion.Euler(0, 0, 0);
            // Shrinks the card to a hundredth of the prefab's scale inside the slot.
            card.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        }
        gameObject.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        m_clostBtn.onClick.AddListener(OKend);
        m_goldBtn.onClick.AddListener(onBuyGold);
        m_diamond.onClick.AddListener(onBuyDiamond);
        m_shareFB.onClick.AddListener(ShareFB);

        m_whiteParticle = CustomResources.GetPrefabByName("Effect/cardborderewh");
        m_blueParticle = CustomResources.GetPrefabByName("Effect/cardborderbl");
        m_purpleParticle = CustomResources.GetPrefabByName("Effect/cardborderpu");
        m_orangeParticel = CustomResources.GetPrefabByName("Effect/cardborderye");
        m_blueParticle1 = CustomResources.GetPrefabByName("Effect/eff_cardopen_lv3");
        m_purpleParticle1 = CustomResources.GetPrefabByName("Effect/eff_cardopen_lv4");
        m_orangeParticel1 = CustomResources.GetPrefabByName("Effect/eff_cardopen_lv5");
        // The share button starts hidden and its handler ShareFB does nothing.
        m_shareFB.gameObject.SetActive(false);
    }
    void Start()
    {
    }

    void Update()
    {
    }


    /// <summary>
    /// 播放卡包动画
    /// </summary>
    private void Play()
    {
        IsPackAnimation = true;
        m_isPlay = true;
        gameObject.SetActive(true);
        m_animator.enabled = true;
        m_animator.Play("Animation_cardain_all");
    }
    System.Collections.IEnumerator AnimationEnd()
    {
        yield return new WaitForSeconds(1.0f);
        m_isPlay = false;
    }

    public void OpenPack(dCard[] 获得卡牌_稀有放后, bool[] 为全新卡牌, int[] 转换粉尘, int[] Num)
    {
        // The guide step fires on every OpenPack, but only when the guide form exists.
        if (UIGuideManagerForm.Instance != null) UIGuideManagerForm.Instance.DoGuideUI(UIGuide.购买新手卡包);
        // If the object was inactive, this fires OnEnable, which removes earlier particles before
        // the loop below adds new ones.
        gameObject.SetActive(true);
        // The loop runs for the length of 获得卡牌_稀有放后; 为全新卡牌, 转换粉尘 and Num must be at least as long.
        for (int i = 0; i < 获得卡牌_稀有放后.Length; i++)
        {
            var card = m_packCard[i].transform.Find("card");

            CardInPack cardUI = card.GetComponent<CardInPack>();
            cardUI.RefreshCard(获得卡牌_稀有放后[i].ID, 为全新卡牌[i], 转换粉尘[i], Num[i]);
            // Rarity 无, or any rarity not listed here, gets no effect. 稀有, 史诗 and 传说 each get a
            // border effect named "particle" and an opening effect named "particle1"; OnEnable
            // depends on those names.
            if (DBtools.GetCardMod(获得卡牌_稀有放后[i].ID).稀有度 == 卡牌稀有度.无)
            {
            }
            //蓝卡
            else if (DBtools.GetCardMod(获得卡牌_稀有放后[i].ID).稀有度 == 卡牌稀有度.稀有)
            {
                GameObject particle = Instantiate(m_blueParticle);
                GameObject particle1 = Instantiate(m_blueParticle1);
                particle.transform.SetParent(cardUI.transform);
                // This placement is repeated in all three rarity branches, so a change must be
                // made in each.
                particle.transform.localPosition = new Vector3(-5, -54f, 0);
                particle.transform.localScale = new Vector3(1000, 1000, 1000);
                particle.transform.localRotation = Quaternion.Euler(0, 180, 0);
                particle.name = "particle";
                particle1.transform.SetParent(cardUI.transform);
                particle1.transform.localPosition = Vector3.zero;
                particle1.transform.localScale = Vector3.one;
                particle1.transform.localRotation = Quaternion.Euler(0, 0, 0);
                particle1.name = "particle1";
            }
            //紫卡
            else if (DBtools.GetCardMod(获得卡牌_稀有放后[i].ID).稀有度 == 卡牌稀有度.史诗)
            {
                GameObject particle = Instantiate(m_purpleParticle);
                GameObject particle1 = Instantiate(m_purpleParticle1);
                particle.transform.SetParent(cardUI.transform);
                particle.transform.localPosition = new Vector3(-5, -54f, 0);
                particle.transform.localScale = new Vector3(1000, 1000, 1000);
                particle.transform.localRotation = Quaternion.Euler(0, 180, 0);
                particle.name = "particle";
                particle1.transform.SetParent(cardUI.transform);
                particle1.transform.localPosition = Vector3.zero;
                particle1.transform.localScale = Vector3.one;
                particle1.transform.localRotation = Quaternion.Euler(0, 0, 0);
                particle1.name = "particle1";
            }
            //金卡
            else if (DBtools.GetCardMod(获得卡牌_稀有放后[i].ID).稀有度 == 卡牌稀有度.传说)
            {
                GameObject particle = Instantiate(m_orangeParticel);
                GameObject particle1 = Instantiate(m_orangeParticel1);
                particle.transform.SetParent(cardUI.transform);
                particle.transform.localPosition = new Vector3(-5, -54f, 0);
                particle.transform.localScale = new Vector3(1000, 1000, 1000);
                particle.transform.localRotation = Quaternion.Euler(0, 180, 0);
                particle.name = "particle";
                particle1.transform.SetParent(cardUI.transform);
                particle1.transform.localPosition = Vector3.zero;
                particle1.transform.localScale = Vector3.one;
                particle1.transform.localRotation = Quaternion.Euler(0, 0, 0);
                particle1.name = "particle1";
            }

        }
        // Play comes first so the screen is active, then Refresh sets up the buttons for buying
        // the same pack again.
        Play();
        Refresh();
    }

    /// <summary>
    /// Closes the screen. It tells ShopControl the opening is finished, advances the guide, clears
    /// IsPackAnimation and broadcasts UICardUnlokShow. The buy handlers also call it when there is
    /// no current pack.
    /// </summary>
    public void OKend()
    {
        ShopControl.Instance.FinishOpenPack();
        if (GameCenter.cardPackageSystem.PackNum() == GameDatas.clientGameData.米拉财富解锁开包数)
        {
        }
        if (UIGuideManagerForm.Instance != null) UIGuideManagerForm.Instance.DoGuideUI(UIGuide.退出开包动画);
        IsPackAnimation = false;
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UICardUnlokShow);
        gameObject.SetActive(false);
    }

    void Refresh()
    {
        // With no current pack, the pack sprite and buttons keep whatever state they had before.
        if (ShopControl.Instance.当前购买卡包 == null)
        {
            return;
        }

        string png = ShopControl.Instance.当前购买卡包.cardBean.Picture;

        m_packBg.sprite = CustomResources.GetSpriteByName("UI/Shop/" + png);


        int cost_Diamond = 0;
        int cost_Gold = 0;
        // The lookup writes straight into extractNum. That value is used here for the price and
        // later as PayTimes in the buy request.
        GameCenter.cardPackageSystem.PackPayTimes.TryGetValue(ShopControl.Instance.当前购买卡包.cardBean.Id, out ShopControl.Instance.当前购买卡包.extractNum);
        CurrencyUtil.GetCardCurrencyOrPrice(ShopControl.Instance.当前购买卡包.cardBean.Id, ShopControl.Instance.当前购买卡包.extractNum, out cost_Diamond, out cost_Gold);
        ShopControl.Instance.当前购买卡包.curDiamondCost = cost_Diamond;
        ShopControl.Instance.当前购买卡包.curGoldCost = cost_Gold;
        // A button is shown only when its price is above zero; if both prices are zero, both are
        // hidden.
        m_goldBtn.gameObject.SetActive(cost_Gold > 0);
        m_diamond.gameObject.SetActive(cost_Diamond > 0);
        m_goldBtn.transform.Find("price").GetComponent<Text>().text = cost_Gold.ToString();
        m_diamond.transform.Find("price").GetComponent<Text>().text = cost_Diamond.ToString();
        // An unaffordable price disables the button, greys its image with UITool.DisColor and
        // tints the price text red. For example, 300 gold against a cost of 500 gives a disabled,
        // greyed button with colour (1, 0.5, 0.5).
        m_goldBtn.enabled = Player.PlayerData.Gold >= cost_Gold;
        m_diamond.enabled = Player.PlayerData.Diamonds >= cost_Diamond;
        m_goldBtn.transform.GetComponent<Image>().material = Player.PlayerData.Gold >= cost_Gold ? null : UITool.DisColor;
        m_diamond.transform.GetComponent<Image>().material = Player.PlayerData.Diamonds >= cost_Diamond ? null : UITool.DisColor;
        m_goldBtn.transform.Find("price").GetComponent<Text>().color = Player.PlayerData.Gold >= cost_Gold ? new UnityEngine.Color(1f, 1f, 1f) : new UnityEngine.Color(1f, 0.5f, 0.5f);
        m_diamond.transform.Find("price").GetComponent<Text>().color = Player.PlayerData.Diamonds >= cost_Diamond ? new UnityEngine.Color(1f, 1f, 1f) : new UnityEngine.Color(1f, 0.5f, 0.5f);
        int powerNumExtract;
        GameCenter.cardPackageSystem.PackTimes.TryGetValue(ShopControl.Instance.当前购买卡包.cardBean.Id, out powerNumExtract);
        //达到购买上线则不显示按钮
        if (ShopControl.Instance.当前购买卡包.cardBean.Num > 0 && ShopControl.Instance.当前购买卡包.cardBean.Num - powerNumExtract <= 0)
        {
            m_goldBtn.gameObject.SetActive(false);
            m_diamond.gameObject.SetActive(false);
        }
    }

    private void onBuyGold()
    {
        // The screen hides before the request is sent. With no current pack, it closes through
        // OKend and sends nothing.
        gameObject.SetActive(false);
        if (ShopControl.Instance.当前购买卡包 == null)
        {
            OKend();
            return;
        }
        MessageTipControl.Instance.BeginLoading();
        ReqBuyCardPackageMessage message = new ReqBuyCardPackageMessage();
        message.PackageId = ShopControl.Instance.当前购买卡包.cardBean.Id;
        message.PayTimes = ShopControl.Instance.当前购买卡包.extractNum;
        // The gold handler sends 0 and the diamond handler 13, and the same value is stored in
        // mPackShopConsumeType after sending.
        message.Currency = 0;
        Selrifen.NetWorker.Networker.Instance.SendMessage(message, message.GetId());
        ShopControl.Instance.mPackShopConsumeType = 0;
    }

    private void onBuyDiamond()
    {
        gameObject.SetActive(false);
        if (ShopControl.Instance.当前购买卡包 == null)
        {
            OKend();
            return;
        }
        MessageTipControl.Instance.BeginLoading();
        ReqBuyCardPackageMessage message = new ReqBuyCardPackageMessage();
        message.PackageId = ShopControl.Instance.当前购买卡包.cardBean.Id;
        message.PayTimes = ShopControl.Instance.当前购买卡包.extractNum;
        // Same request as onBuyGold apart from this currency value and the matching
        // mPackShopConsumeType.
        message.Currency = 13;
        Selrifen.NetWorker.Networker.Instance.SendMessage(message, message.GetId());
        ShopControl.Instance.mPackShopConsumeType = 13;
    }


    /// <summary>
    /// Destroys the named effect children in all five slots, including "particlefenchen", which
    /// this class never adds. Unity destroys them at the end of the frame.
    /// </summary>
    private void OnEnable()
    {
        for (int i = 0; i < CardPackCount; i++)
        {
            Transform particle = m_packCard[i].transform.Find("card/particle");
            if (particle != null)
            {
                GameObject.Destroy(particle.gameObject);
            }
        }

        for (int i = 0; i < CardPackCount; i++)
        {
            Transform particle = m_packCard[i].transform.Find("card/particle1");
            if (particle != null)
            {
                GameObject.Destroy(particle.gameObject);
            }
        }

        for (int i = 0; i < CardPackCount; i++)
        {
            Transform particle = m_packCard[i].transform.Find("card/particlefenchen");
            if (particle != null)
            {
                GameObject.Destroy(particle.gameObject);
            }
        }
    }

    public void ShareFB()
    {
    }
}


/// <summary>
/// Reveal controller for five NewCardCt. 初始化 fills the cards and starts go; after the delay,
/// NextCardGo points at the next card to reveal, and each NextCard call advances it and re-tilts
/// the rest.
/// </summary>
public class CardPaskCt : MonoBehaviour
{
    internal NewCardCt NextCardGo;
    int nextindex = 0;
    public Animator nwa;
    public NewCardCt[] Cards;
    public UnityEngine.UI.Button OK;
    internal bool 动画中 = true;
    public ParticleSystem[] ps;
    public SpriteRenderer 卡包图;

    void Start()
    {
        foreach (var item in ps)
        {
            // Gives each particle system a random seed from 0 to 455633, because the int Range
            // excludes the upper bound.
            item.randomSeed = (uint)UnityEngine.Random.Range(0, 455634);
        }
        OK.onClick.AddListener(OKend);
    }

    void OnDisable()
    {

    }

    public void 初始化(Sprite 卡包图片, dCard[] 获得卡牌_稀有放后, bool[] 为全新卡牌, int[] 转换粉尘)
    {
        卡包图.sprite = 卡包图片;
        卡包图.enabled = true;
        // Fixed at five: Cards and all three arrays need at least five entries.
        for (int i = 0; i < 5; i++)
        {
            Cards[i].初始化(获得卡牌_稀有放后[i], 为全新卡牌[i], 转换粉尘[i]);
        }
        StartCoroutine(go());
    }

    /// <summary>
    /// The "ok" trigger fires 0.5 s after 初始化, and 动画结束 runs 2 s later, so cards become selectable
    /// 2.5 s after the start.
    /// </summary>
    System.Collections.IEnumerator go()
    {
        yield return new WaitForSeconds(0.5f);
        nwa.SetTrigger("ok");
        yield return new WaitForSeconds(2f);
        动画结束();
    }

    /// <summary>
    /// MoveNc starts before the bounds check, so the last call still flattens all cards. NextCardGo
    /// becomes null once every card is revealed.
    /// </summary>
    internal void NextCard()
    {
        nextindex++;
        StartCoroutine(MoveNc());
        if (nextindex >= Cards.Length)
        {
            NextCardGo = null;
            return;
        }
        NextCardGo = Cards[nextindex];
    }

    /// <summary>
    /// For each unrevealed card, the target qae is 4 degrees closer to upright. Each frame the card
    /// is set dt*5 degrees from qae back toward its old angle. For example, a card at 10 degrees
    /// has a target of 6, starts near 7 and ends snapped at 6 after 0.2 s.
    /// </summary>
    System.Collections.IEnumerator MoveNc()
    {
        Quaternion[] qa = new Quaternion[5];
        Quaternion[] qae = new Quaternion[5];
        // Once nextindex reaches 5 these loops do nothing and only the flattening loop below runs.
        for (int i = nextindex; i < 5; i++)
        {
            qa[i] = Cards[i].transform.localRotation;
            qae[i] = Quaternion.RotateTowards(qa[i], Quaternion.identity, 4);
        }
        float dt = 0.2f;
        while (dt > 0)
        {
            for (int i = nextindex; i < 5; i++)
            {
                Cards[i].transform.localRotation = Quaternion.RotateTowards(qae[i], qa[i], dt * 5);
            }
            dt -= Time.deltaTime;
            yield return 0;
        }
        for (int i = nextindex; i < 5; i++)
        {
            Cards[i].transform.localRotation = qae[i];
        }
        // Cards up to the current index, bounded by Cards.Length, are set upright.
        for (int i = 0; i <= nextindex && i < Cards.Length; i++)
        {
            Cards[i].transform.localRotation = Quaternion.identity;
        }
    }

    private void 动画结束()
    {
        动画中 = false;
        NextCardGo = Cards[0];
    }


    /// <summary>
    /// Destroys the whole object rather than hiding it, so another reveal needs a new instance.
    /// </summary>
    public void OKend()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
