/*
 * Shows the card detail popup. ShowCardInfo registers CloseCardDetail with UITool and, on first
 * use, builds one enlarged card view plus three recommendation views. It then fills the
 * recommendation text, the three recommended cards from the card-show table and the player's
 * battle statistics for the card, shows the mask and plays the tween sequence. CloseCardDetail
 * only hides MaskFace. Awake stores the instance, loads the card prefab and creates the sequence,
 * and Start stretches the RectTransform to its parent.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ShowCardDetail : MonoBehaviour
{
    private static ShowCardDetail _instance;

    public static ShowCardDetail Instance
    {
        get
        {
            // Returns the component stored by Awake; if none is stored yet it looks up the one in
            // the scene.
            return _instance ?? (_instance = FindObjectOfType<ShowCardDetail>());
        }
    }

    /// <summary>
    /// 弹窗遮罩
    /// </summary>
    public GameObject MaskFace;

    /// <summary>
    /// 显示弹窗界面 transform
    /// </summary>
    public RectTransform FaceTran;

    public Transform CardTran;

    private UICardCommonForm cardFace;

    private Tweener cardTweener;

    private Tweener FaceTweener;

    public Text RecommendText;

    public Text CardDataText;

    private UICardCommonForm[] UICardCommonFormArray;

    [HideInInspector]
    public Vector2 local;

    private int CardId;


    private GameObject UICardCommon;



    void Awake()
    {
        _instance = this;
        UICardCommon = CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm");
        rect = GetComponent<RectTransform>();
        // The sequence is created once here, and ShowCardInfo plays it forward on each call.
        TweenSeq = DOTween.Sequence();
        

        
    }
    private RectTransform rect;
    void Start()
    {
        // Zero offsets make the rect fill its anchors exactly.
        rect.offsetMax = Vector2.zero;
        rect.offsetMin = Vector2.zero;
    }
    public Transform[] CardArrayTran;

    public Text CardBattleCount;
    public Text CardWinRate;
    public Text CardHurt;

    private Sequence TweenSeq;
    /// <summary>
    /// 显示卡牌详情
    /// </summary>
    /// <param name="Card"></param>
    /// <param name="cardPos">卡片中心点</param>
	public void ShowCardInfo(int Card, Vector3 cardPos)
    {
        UITool.RegisterCurrentForm(new Callback(CloseCardDetail));

        // The views are built only once and reused on later calls; CardArrayTran needs at least
        // three entries.
        if (cardFace == null)
        {
            cardFace = UITool.生成对象(UICardCommon, CardTran).GetComponent<UICardCommonForm>();
            cardFace.transform.localScale = Vector3.one * 1.5f;
            UICardCommonFormArray = new UICardCommonForm[3];
            for(int i=0;i<3;i++)
            {
                UICardCommonFormArray[i] = UITool.生成对象(UICardCommon, CardArrayTran[i]).GetComponent<UICardCommonForm>();
            }
        }
        Canvas c = GameMain.Instance.GameMainCanvas;
        // local holds cardPos converted into the canvas rect's local space. The card is then
        // placed at a fixed local position, so the popup layout does not depend on where the click
        // happened.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(c.transform as RectTransform, cardPos, c.worldCamera, out local);
        CardTran.transform.position = cardPos;
        CardId = Card;
        FaceTran.gameObject.SetActive(true);
        CardTran.gameObject.SetActive(true);

        CardTran.transform.localPosition = new Vector3(-320, 130, 0);
        FaceTran.transform.localPosition = new Vector3(-540, 0, 0);

        string textByKey = LanguageTool.GetTextByKey("Recommend" + Card);
        // A translation that is empty or only whitespace falls back to the "推荐搭配" text.
        RecommendText.text = string.IsNullOrEmpty(textByKey.Trim()) ? LanguageTool.GetTextByKey("推荐搭配") : textByKey;
        T_cardshowBean b = SrcFactory.t_cardshowContainer.GetBean(Card);
        UICardCommonFormArray[0].Refresh(b.One,0);
        UICardCommonFormArray[1].Refresh(b.Two, 0);
        UICardCommonFormArray[2].Refresh(b.Three, 0);

        // Recommendation slots whose card ID is zero or less are hidden after being refreshed.
        UICardCommonFormArray[0].gameObject.SetActive(b.One>0);
        UICardCommonFormArray[1].gameObject.SetActive(b.Two > 0);
        UICardCommonFormArray[2].gameObject.SetActive(b.Three > 0);
        
        卡牌数据 卡牌数数据 = Player.获得卡牌数据(Card);
        CardBattleCount.text = 卡牌数数据.参战次数.ToString();
        // Win rate is wins over battles times 100 with two decimals: 7 wins in 20 battles gives
        // "35.00%". With zero battles the divisor becomes 1, so no division by zero occurs.
        CardWinRate.text = ((float)卡牌数数据.胜利次数 / ((float)卡牌数数据.参战次数 > 0 ? (float)卡牌数数据.参战次数 : 1) * 100f).ToString("F2") + "%";
        CardHurt.text = 卡牌数数据.对玩家造成伤害.ToString();
        this.MaskFace.SetActive(true);
        cardFace.Refresh(Card, 0);
        TweenSeq.PlayForward();
	}

    public void CloseCardDetail()
    {
        MaskFace.SetActive(false);
    }
}
