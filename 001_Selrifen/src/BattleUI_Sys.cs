/*
 * Runs the battle screen of a card game. Awake registers event and network handlers, builds the
 * card-swap slots and chat panels and allocates the 6 by 3 grid. Update ages timers, watches for
 * the deploy reply, advances replays and drains the shared GameCenter.battleSystem.msgType queue.
 * During deployment a selected card passes through 使用卡牌, 切换部署悬停 and 拖拽部署卡牌 to 申请部署卡牌, which
 * appends Deploy entries to the deploys batch and applies them locally through 确认使用卡牌 and 确认取消部署;
 * EndTrun sends the batch and OnResDeploye reconciles it with the server's answer. Each placement,
 * withdrawal and burn must change remaining mana, the round plan and the hand dictionaries
 * together, and replays reuse the same methods, fed from recorded operations by 录像推移 or RepFast.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Selrifen.NetWorker;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using ProtoBuf;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = System.Random;


/// <summary>
/// MonoBehaviour that stores itself in GameCenter.battleSystem.uiSys during Awake, so other systems
/// reach the screen through that field and a later instance replaces an earlier one.
/// </summary>
public class BattleUI_Sys : MonoBehaviour
{
    #region 实体
    //******************
    //持久参考
    //******************
    public Dictionary<int, BattleUI_HandCard> MyHandCards = new Dictionary<int, BattleUI_HandCard>();
    /// <summary>
    /// Opponent hand cards keyed by card GUID; MyHandCards holds the local side the same way.
    /// Entries are inserted with Dictionary.Add, so a GUID that is already present throws, and the
    /// indexer lookups in 失去卡牌, 确认使用卡牌 and 确认取消部署 throw for a GUID that is absent.
    /// </summary>
    public Dictionary<int, BattleUI_HandCard> EmHandCards = new Dictionary<int, BattleUI_HandCard>();
    public Transform GuideTran;

    public SpriteRenderer backgroundImage;
    /// <summary>
    /// Hidden at the start of Awake and shown again by 初始化玩家信息 or 初始化录像信息 only when both players'
    /// flag indices are zero or more.
    /// </summary>
    public GameObject[] PVEHides;

    /// <summary>
    /// Camera that initGuidePos passes to UITool.CalcPos to turn world positions into guide pointer
    /// positions.
    /// </summary>
    public Camera Cam;                                              //UI相机

    /// <summary>
    /// P1Arm always stands for the local player and P2Arm for the opponent; 国王受伤 and the
    /// effect-target routing choose between them by comparing against 本机玩家编号.
    /// </summary>
    public HAND_UI P1Arm;                                      //双方拳头数据
    public HAND_UI P2Arm;

    /// <summary>
    /// Local mana label; 更新法力UI writes its text and font size and 提示MANA变更 flashes it.
    /// </summary>
    public Text ManaNum;                                       //部署阶段可用法力标签

    public Text P1BloodBar = null;                             //双方血量显示
    public Text P2BloodBar = null;

    public Text P1Name = null;                                 //玩家信息显示
    public Text P2Name = null;

    public Text P1RANK;
    public Text P2RANK;

    public Image P1国旗;
    public Image P2国旗;

    public Image P1段位;
    public Image P2段位;

    public Image P1种族1;
    public Image P1种族2;
    public Image P2种族1;
    public Image P2种族2;

    public Image playerHead = null;
    public Image opponentHead = null;

    /// <summary>
    /// Both end-turn buttons get ClickEndTrunBu as their click handler in 初始化玩家信息.
    /// </summary>
    public Button EndTurnButton = null;                        //出拳按钮
    public Button EndTurnButton1 = null;                        //出拳按钮1

    /// <summary>
    /// Slider used as a hold-to-surrender control; hoverSurr surrenders only when it is released
    /// above 0.8.
    /// </summary>
    public Slider SurButton = null;
    /// <summary>
    /// Deploy countdown slider, fed by 部署剩余时间 and hidden again by 部署阶段结束.
    /// </summary>
    public Slider Timer = null;                                //倒计时

    public CardInfoBox CardInfobox = null;
    /// <summary>
    /// Indexed [X, Y]: Awake allocates X 0 to 5 and Y 0 to 2. Deploy X values of 100 and 101 used
    /// elsewhere in this class are codes, never grid columns, which is why IsPositionOccupy checks
    /// x &lt; 6 first.
    /// </summary>
    public BattleCell[,] CellsGird = null;                       //格子数据，单双数慎点

    public Shader Normshader;                                    //内置的shader
    public Shader outlineshader; 

    //******************
    //生命周期参考
    //******************
    [HideInInspector]
    public GameObject SettlementWait = null;


    #region 换牌显示
    /// <summary>
    /// ClickEndTrunBu checks this flag together with Ready提示 and the local deploy count before it
    /// opens the confirm window, and both its guide and normal paths set it back to false.
    /// </summary>
    private bool 首次点击出拳 = false;
    public GameObject m_ChangeCardPanel;                                   //换牌面板
    public Text m_enemyChangeCarding;                                      //对手换牌中
    /// <summary>
    /// One slot card per child of cardPanel, created in Awake; index i is filled by the i-th hand
    /// card in setChangeCards and by m_initCardCount in addChangeCard.
    /// </summary>
    private List<GameObject> m_ChangeCardObj = new List<GameObject>();     //换牌管理
    /// <summary>
    /// Set after the first failed deploy reply so that the automatic log upload and reconnect in
    /// OnResDeploye run only once per screen.
    /// </summary>
    public bool IsAutoErrorLog = false;


    private Button m_changeCardBtn;                                        //换牌按钮
    private Text changeCardTime;                                           //换牌时间
    /// <summary>
    /// Set in 初始化玩家信息: false for PVE battles and the guided battle, true otherwise. It gates the
    /// swap countdown text, the chat panel and the opponent-swapping label.
    /// </summary>
    private bool m_isPVP = false;
    private bool m_haveAI = false;
    /// <summary>
    /// Set once the swap choice has been submitted, so CardChangeBegin does not open the swap panel
    /// again.
    /// </summary>
    private bool m_isChangeCard = false;
    /// <summary>
    /// Ensures the simulated opponent swap in CardChangeBegin is started at most once.
    /// </summary>
    private bool m_isStartChange = false;
    /// <summary>
    /// Rebuilt from scratch on every onChangeCard call from the slots whose selectImage is active,
    /// then handed to the swap request.
    /// </summary>
    private List<int> m_selCardList = new List<int>();


    #endregion

    #region 聊天UI

    public GameObject m_chatPanel;

    private GameObject m_slefChatMsgPanel;
    private GameObject m_targetChatMsgPanel;

    private Transform m_chatFormNode;

    private Button m_chatBtn;

    private UIBattleChatForm m_battleChatForm;

    /// <summary>
    /// Seconds left before each chat bubble hides. Update counts them down and hides the panel on
    /// the frame the value is found below zero.
    /// </summary>
    private float m_selfChatTime = 0;
    private float m_targetChatTime = 0;

    #endregion

    #region 胜负平动画

    /// <summary>
    /// Spine graphics found under the win and lose panels in Awake; 获胜 and 失败 play "in" on them,
    /// then switch to a looping "idle".
    /// </summary>
    private SkeletonGraphic m_winSpine;
    private SkeletonGraphic m_failSpine;

    #endregion

    #region 点击出玛娜上传日志

    public Button ManeButton;
    /// <summary>
    /// Clicks on ManeButton counted toward the five-click log upload prompt; Update resets the
    /// count when m_clickTime runs out.
    /// </summary>
    private int m_clickCount;
    /// <summary>
    /// Seconds left in the click window. onClickMane sets it to 2 on the first click after expiry.
    /// </summary>
    private float m_clickTime;

    #endregion

    /// <summary>
    /// Index of the next free swap slot for addChangeCard; once it reaches the slot count, further
    /// cards are ignored.
    /// </summary>
    private int m_initCardCount;//初始化点击坐标

    /// <summary>
    /// 确认回合结束窗口
    /// </summary>
    public GameObject 确认回合结束窗口;
    /// <summary>
    /// Milliseconds since midnight when the last "opponent still preparing" popup was shown;
    /// ClickEndTrunBu shows at most one popup per 1000 ms.
    /// </summary>
    private int watitngTime = 0;

    /// <summary>
    /// Millisecond-of-day timestamp taken when EndTrun sent the deploy batch; Update compares
    /// against it for a 10 second reply watchdog.
    /// </summary>
    private int deployeTime = 0;
    /// <summary>
    /// True from EndTrun until OnResDeploye handles the reply; it arms the watchdog in Update.
    /// </summary>
    private bool isDeploye = false;
    /// <summary>
    /// Set when the watchdog starts a reconnect; while it is true Update returns early, and
    /// OnResDeploye clears it.
    /// </summary>
    private bool isBattleReconnect = false;

    //手牌
    public GameObject Card_inHand;
    public GameObject EnCard_inHand;
    public Transform HandCardsZone;
    public Transform EnHandCardsZone;
    public Transform[] replayHandZone;
    /// <summary>
    /// Set each time a replay card is added in 获得卡牌表现; each card operation applied by RepFast
    /// consumes one such mark.
    /// </summary>
    private bool isAddCard = false;

    //表现特效
    public GameObject 额外法力表现特效;
    public GameObject 异能产生卡牌表现特效;
    public GameObject 异能回手卡牌表现特效;
    public GameObject 幻像消失表现特效;
    public GameObject 克隆卡牌表现特效;
    public GameObject 克隆单位表现特效;

    /// <summary>
    /// Per-player markers that Update shows in replay mode while that player's 结束部署 is true.
    /// </summary>
    public GameObject[] 录像已准备提示;
    /// <summary>
    /// Round number handed to 新回合开始.
    /// </summary>
    public int 服务器当前回合;
    public GameObject 对方思考中提示;
    /// <summary>
    /// Guide time added once, capped at 1 second, to the time that Update passes to 经过时间, then
    /// zeroed every frame.
    /// </summary>
    public float 教学时间;
    public float 教学点击延迟;
    public GameObject 我方法术提示预制件;
    public GameObject 敌方法术提示预制件;

    public GameObject 设置界面;
    public GameObject 获胜画面;
    public Text 获胜画面文本;
    public bool 已失败;
    public bool 已获胜;
    public GameObject 失败画面;

    [HideInInspector]
    public BattleUI_HandCard 当前使用卡牌;
    public GameObject BurnZone;
    public Animator 云层控制;
    public bool 倒计时提示;
    public Animator 法力上限增加提示;
    public Animator 法力回复提示;
    /// <summary>
    /// Local per-round mana cap shown as the denominator in ManaNum; 每轮法力回复表现 and 重连初始化战场 set it.
    /// </summary>
    public int 本轮最大法力;
    /// <summary>
    /// Replay mana labels indexed by player index 0 and 1.
    /// </summary>
    public Text[] repmana;
    public Text EnManaNum;
    public GameObject LoadingUI;
    public Text replaytime;

    //提示
    public GameObject 公告prefab;
    public Transform 公告位置;
    public GameObject Damprefab;
    public GameObject TextPopprefab;
    public GameObject PcDamprefab;
    public GameObject PcHealprefab;
    public GameObject 中心提示prefab;
    public Transform 中心提示位置;
    public GameObject popTips;
    /// <summary>
    /// Delay offset shared by center hints: each Pop中心提示 adds 0.6 s and Update subtracts the frame
    /// time.
    /// </summary>
    private float 提示间隔;
    public GameObject Ready提示;
    public Text 最终回合提示;
    public Animator 模糊动画控制器;
    public GameObject 燃烧卡牌提示;
    public SkeletonGraphic ManaAnim;
    public Animator[] ArmAnimator;

    //触发效果说明
    public Transform 触发效果说明区域;
    public Transform 我方触发效果说明区域;
    public Transform 敌方触发效果说明区域;
    public GameObject 我方触发效果说明ITEM;
    public GameObject 敌方触发效果说明ITEM;

    //烧卡
    public bool 拖入燃烧区域;
    /// <summary>
    /// Shown by Enter燃烧卡牌区域 when a card has already been burned this round, hidden again by
    /// Exit燃烧卡牌区域.
    /// </summary>
    public GameObject 烧卡限制提示;
    /// <summary>
    /// Position the dragged card body snaps to while it hovers over the burn zone.
    /// </summary>
    public Transform BurnLoc;
    public Animator 烧卡提示;

    /// <summary>
    /// End reason read by 获胜 and 失败 to choose the hint and the result text.
    /// </summary>
    internal BattleState.游戏结束原因 结束原因;
    /// <summary>
    /// Input blocker shown while a deploy reply or a surrender is pending.
    /// </summary>
    public GameObject WaitMask;
    public Transform 全局特效位置;

    /// <summary>
    /// Set by OnBattleWaiting and cleared at round start; while set, ClickEndTrunBu in non-PVE
    /// battles shows a popup instead of ending the turn.
    /// </summary>
    private bool isWatitng = false;
    /// <summary>
    /// Batch of deploy commands gathered during the round and sent by EndTrun. In this class X 100
    /// marks a burn, X 101 a withdrawal, and any other X a placement on that grid column.
    /// </summary>
    private List<Deploy> deploys = new List<Deploy>();
    /// <summary>
    /// Grid cell under the dragged card; -1 on either axis means no cell, which the drop handlers
    /// treat as a drop off the grid.
    /// </summary>
    private int 当前部署悬停X = -1;
    private int 当前部署悬停Y = -1;
    #endregion

    #region 初始化和清算

    #region unity生命周期
    //********************
    //unity生命周期
    //********************

    private void Awake()
    {
        // Grid storage is created here; the 6 by 3 size is the range every CellsGird[X, Y] index
        // in this class must stay within.
        CellsGird = new BattleCell[6, 3];
        // Registers this screen with the battle system before any handler can fire, since the
        // handlers reach it through that field.
        GameCenter.battleSystem.uiSys = this;
        // Gives the swap phase 30 seconds before anything else runs.
        GameCenter.battleSystem.State.换牌剩余时间 = 30f;
        // 监听界面更新事件
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIBattleInitInfo, 初始化玩家信息);
        // Every handler registered here is removed in OnDestroy with the same event and delegate;
        // a new registration needs a matching removal there.
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIDeployState, 回合开始阶段处理);
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIDeployEndState, 部署阶段结束);
        Singleton<EventManager>.Instance.RegisterEventHandle<float>(UIEventDefine.UIDeployRemainingTime, 部署剩余时间);
        Singleton<EventManager>.Instance.RegisterEventHandle<Vect>(UIEventDefine.UIOtherBurnCard, 提示对方烧卡);
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIBattleVideoInitInfo, 初始化录像信息);

        //Chat
        Singleton<EventManager>.Instance.RegisterEventHandle<long, string>(UIEventDefine.UISocialReceivePVPMsg, ShowChatMsg);

        //正在等待对方库存消息
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIBattleWaiting, OnBattleWaiting);
        // Routes the experience settlement message to OnChangeHead, which decodes the gained
        // experience and animates it; OnDestroy removes it.
        Network.注册消息(RalsaRa.MsgType.S2C_经验结算, OnChangeHead);

        // 初始化
        Time.timeScale = 1;
        // Hidden until player info arrives; 初始化玩家信息 shows them only when both flag indices are
        // valid.
        foreach (GameObject obj in PVEHides)
        { obj.SetActive(false); }

        // Without player data the screen destroys itself before building any UI. The handlers
        // registered above are then removed by OnDestroy.
        if (Player.玩家数据 == null)
        {
            Destroy(gameObject);
            return;
        }

        AudioPlayer.PlayMusic("真理之拳_战斗_完整版5", true);
        LoadingUI.SetActive(true);

        //设置音量
        if (PlayerPrefs.HasKey("mute"))
        {
            // Saved music settings exist: the slider takes "volume" (default 1) and the toggle is
            // on when "mute" is 1, matching what audioSwich writes.
            audioSlider.value = PlayerPrefs.GetFloat("volume", 1);
            audioTogle.isOn = PlayerPrefs.GetInt("mute", 0) == 1;
        }
        else
        {
            // No saved music settings: full volume with the toggle on.
            audioSlider.value = 1;
            audioTogle.isOn = true;
        }

        // Same restore for the UI sound settings, which SoundSwich writes under "sound" and
        // "soundvalue".
        if (PlayerPrefs.HasKey("sound"))
        {
            soundSlider.value = PlayerPrefs.GetFloat("soundvalue", 1);
            soundToggle.isOn = PlayerPrefs.GetInt("sound", 0) == 1;
        }
        else
        {
            soundSlider.value = 1;
            soundToggle.isOn = true;
        }


        //Loading录像
        if (GameCenter.battleVideoSystem.BattleVideoInfo != null)
        {
            // A replay is loaded; loadrep waits a few frames before it builds the replay state.
            StartCoroutine(loadrep());
        }


        // Hides the loading overlay used while the battle scene opened.
        MessageTipControl.Instance.HideLoadingBattle();


        #region 换牌stuff

        //换牌按钮
        m_changeCardBtn = m_ChangeCardPanel.transform.Find("changeBtn").GetComponent<Button>();
        // The swap button submits the current selection through onChangeCard.
        m_changeCardBtn.onClick.AddListener(onChangeCard);
        m_changeCardBtn.transform.Find("text").GetComponent<Text>().text = LanguageTool.GetTextByKey("换牌");
        //剩余时间
        changeCardTime = m_ChangeCardPanel.transform.Find("headPanel/changeTime").GetComponent<Text>();


        //获取节点下的ui对象
        GameObject parent = m_ChangeCardPanel.transform.Find("cardPanel").gameObject;
        // Builds one swap card per slot child; clicking it toggles that slot's selection image
        // through onClickChangeCard.
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            GameObject node = parent.transform.GetChild(i).Find("CardTran").gameObject;
            GameObject card = null;
            if (node != null)
            {
                card = UITool.生成对象(CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm"), node.transform);
                card.transform.localPosition = new Vector3(-50, -50, 0);
                card.transform.localScale = Vector3.one;
                //为单张卡牌点击添加监听
                GameObject selObj = parent.transform.GetChild(i).Find("noSelectImage").gameObject;
                card.GetComponent<UICardCommonForm>().AddOnClick(() => onClickChangeCard(selObj));
            }
            // Each slot stays hidden until a hand card is written into it by setChangeCards or
            // addChangeCard.
            card.transform.parent.parent.gameObject.SetActive(false);
            m_ChangeCardObj.Add(card);
        }

        m_enemyChangeCarding.text = LanguageTool.GetTextByKey("对方换牌中请等待");

        #endregion

        // Marks the player as being in battle.
        Player.是否在战斗中 = true;

        #region 聊天信息

        // Both chat bubbles start hidden; ShowChatMsg shows one and Update hides it again after 5
        // seconds.
        m_slefChatMsgPanel = m_chatPanel.transform.Find("selfChatMsg").gameObject;
        m_slefChatMsgPanel.SetActive(false);

        m_targetChatMsgPanel = m_chatPanel.transform.Find("targetChatMsg").gameObject;
        m_targetChatMsgPanel.SetActive(false);

        m_chatFormNode = m_chatPanel.transform.Find("chatNode");

        m_chatBtn = m_chatPanel.transform.Find("chatBtn").GetComponent<Button>();
        m_chatBtn.onClick.AddListener(ShowChatUI);

        #endregion

        // Spine components are looked up once here and reused by 获胜 and 失败.
        m_winSpine = 获胜画面.transform.Find("Image/battle_win").GetComponent<SkeletonGraphic>();
        m_failSpine = 失败画面.transform.Find("GameObject/battle_lose").GetComponent<SkeletonGraphic>();


        // The guided battle gets its overlay prefab under GuideTran.
        if (Singleton<BattleGuideController>.Instance != null && UIGuideManagerForm.Instance.isGuide)
        {
            UITool.生成对象(CustomResources.GetPrefabByName("UI/Guide/UIBattleGuide"), GuideTran);
        }

        //断线继续时，通知服务端战斗场景加载完毕
        if (GameCenter.battleSystem.isBattleBreak)
        {
            // After a dropped connection, tells the server this scene has finished loading so the
            // battle can resume.
            ReqFightLoadFinishMessage msg = new ReqFightLoadFinishMessage();
            Networker.Instance.SendMessage(msg, msg.GetId());
            FLogger.LogError("发送战斗场景加载完毕消息......");
        }

        // ManeButton counts toward the hidden log-upload gesture in onClickMane.
        ManeButton.onClick.AddListener(onClickMane);
    }

    /// <summary>
    /// Five clicks inside the window open a prompt to upload the battle log. The first click after
    /// the window expires sets a 2 second window, and Update resets the count when that window runs
    /// out, so the five clicks must come close together.
    /// </summary>
    private void onClickMane()
    {
        if (!BattleSystem.IsOpenLogUp)
        {
            return;
        }
        m_clickCount++;
        if (m_clickCount >= 5)
        {
            MessageBox.ShowMessage("提示", "是否上传战斗日志", MessageBoxButtonChoice.OkAndCancel, SendLog);
            m_clickCount = 0;
        }
        else if (m_clickTime <= 0)
        {
            m_clickTime = 2.0f;
        }
    }

    /// <summary>
    /// Joins every entry of strLog with "\n", encodes it as UTF-8, compresses it through ZipByte
    /// and sends it in chunks of at most 9216 bytes. Each message carries the full compressed
    /// length as LogSize and the battle's FightId, so the receiver can tell when all chunks have
    /// arrived.
    /// </summary>
    public void SendLog()
    {
        string c = string.Empty;
        for (int i = 0; i < GameCenter.battleSystem.State.strLog.Count; i++)
        {
            string curstr = GameCenter.battleSystem.State.strLog[i] as string;
            c += curstr;
            c += "\n";
        }
        byte[] a = Encoding.UTF8.GetBytes(c);
        // The filename argument is not used by ZipByte; only the bytes are compressed.
        byte[] tempArray = ZipByte("temp", a);
        int totalLength = tempArray.Length;
        int byteLen = 9216;
        int startRed = 0;
        do
        {
            // Chunk length is the smaller of 9216 and the bytes left: a 20000-byte result goes out
            // as 9216, 9216 and 1568.
            int lenght = totalLength - startRed > byteLen ? byteLen : totalLength - startRed;
            byte[] dianchi = new byte[lenght];
            System.Array.Copy(tempArray, startRed, dianchi, 0, lenght);
            startRed += lenght;
            // Buffer.BlockCopy copies the raw bits into sbyte, so a byte of 200 arrives as -56.
            sbyte[] sarrRet = new sbyte[lenght];
            Buffer.BlockCopy(dianchi, 0, sarrRet, 0, lenght);
            ReqSaveFightLogMessage sendMsg = new ReqSaveFightLogMessage();
            // With an empty log ZipByte returns an empty array, and the do-while still runs once,
            // sending one message with LogSize 0 and no bytes.
            sendMsg.LogSize = tempArray.Length;
            sendMsg.FightId = GameCenter.battleSystem.FightId;
            sendMsg.Logs = new List<sbyte>(sarrRet);
            Networker.Instance.SendMessage(sendMsg, sendMsg.GetId());
        } while (startRed < totalLength);
    }


    /// <summary>
    /// Compresses the bytes with Deflater at level 9, the highest setting, and returns the
    /// compressed bytes.
    /// </summary>
    public byte[] ZipByte(string filename, byte[] filecontent)
    {
        byte[] buffer = new byte[0];
        // Null or empty input returns an empty array without compressing anything.
        if (filecontent == null || filecontent.Length == 0)
        {
            return buffer;
        }
        MemoryStream ms = new MemoryStream();
        Deflater deflater = new Deflater(9);
        // Disposing the output stream finishes the compressed data; ToArray is read afterwards
        // because the data is complete only once the stream is closed, and MemoryStream.ToArray
        // still works on a closed stream.
        using (DeflaterOutputStream zipStream = new DeflaterOutputStream(ms, deflater, 131072))
        {
            zipStream.Write(filecontent, 0, filecontent.Length);
        }
        return ms.ToArray();
    }


    /// <summary>
    /// Swaps the visibility of a slot's two images: the noSelectImage Image is turned on or off,
    /// and the sibling selectImage object is set to the opposite state. onChangeCard reads
    /// selectImage to decide which cards to swap.
    /// </summary>
    private void onClickChangeCard(GameObject obj)
    {
        Image noselectImage = obj.GetComponent<Image>();
        bool IsActive = noselectImage.enabled;
        noselectImage.enabled = !IsActive;
        Transform selectImage = noselectImage.transform.parent.Find("selectImage");
        selectImage.gameObject.SetActive(IsActive);
    }

    /// <summary>
    /// Sends the GUIDs of every slot whose selectImage is active as the swap request, closes the
    /// panel and moves the hand zone back to the origin that CardChangeBegin moved it away from. An
    /// empty selection still sends a request.
    /// </summary>
    public void onChangeCard()
    {
        m_selCardList.Clear();
        for (int i = 0; i < m_ChangeCardObj.Count; i++)
        {
            Image image = m_ChangeCardObj[i].transform.parent.parent.Find("selectImage").GetComponent<Image>();
            if (image.IsActive())
            {
                UICardCommonForm ui = m_ChangeCardObj[i].GetComponent<UICardCommonForm>();
                m_selCardList.Add(ui.GUID);
            }
        }
        ReqChangeCardMessage msg = new ReqChangeCardMessage();
        msg.Changes = m_selCardList;
        Networker.Instance.SendMessage(msg, msg.GetId());
        m_ChangeCardPanel.SetActive(false);
        HandCardsZone.localPosition = new Vector3(0, 0, 0);
        m_isChangeCard = true;
    }

    /// <summary>
    /// Shows the generic keep-or-replace prompt when the time is 0, the battle is not PVP or more
    /// than 15 seconds remain; otherwise it shows the countdown text with the time. For example 20
    /// gives the prompt and 10 gives the countdown.
    /// </summary>
    public void setChangeTime(int time)
    {
        if (time == 0 || !m_isPVP || time > 15)
        {
            changeCardTime.text = LanguageTool.GetTextByKey("保留或替换手牌");
            return;
        }
        changeCardTime.text = LanguageTool.GetTextByKey("起手换牌时间限制", time);
    }

    /// <summary>
    /// Simulated opponent swap: waits a random whole number of seconds, 1 to 14 since the int
    /// overload of Random.Range excludes the maximum, then swaps enemy cards.
    /// </summary>
    IEnumerator WaitForChangeCard()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(1, 15));
        changeEmHandCards();
    }

    /// <summary>
    /// Writes hand card i into slot i and shows that slot; the hand must not hold more cards than
    /// there are slots.
    /// </summary>
    private void setChangeCards(List<手牌> myhand)
    {
        for (int i = 0; i < myhand.Count; i++)
        {
            UICardCommonForm ui = m_ChangeCardObj[i].GetComponent<UICardCommonForm>();
            m_ChangeCardObj[i].transform.parent.parent.gameObject.SetActive(true);
            ui.Refresh(myhand[i].ID, myhand[i].GUID);
        }
    }

    /// <summary>
    /// Fills the next free slot as cards arrive during the swap phase and ignores cards once all
    /// slots are used.
    /// </summary>
    private void addChangeCard(手牌 handCard)
    {
        if (m_initCardCount >= m_ChangeCardObj.Count) return;
        m_ChangeCardObj[m_initCardCount].transform.parent.parent.gameObject.SetActive(true);
        UICardCommonForm ui = m_ChangeCardObj[m_initCardCount].GetComponent<UICardCommonForm>();
        ui.Refresh(handCard.ID, handCard.GUID);
        m_initCardCount ++;
    }

    #endregion

    /// <summary>
    /// Resets the battle state for a reconnect and asks the game server to enter the room again.
    /// </summary>
    void 重连()
    {
        GameCenter.battleSystem.State.重连初始化();
        Network.Instance.GSLink.SendMsg(RalsaRa.MsgType.C2S_进入房间, 1);
    } 

    /// <summary>
    /// Waits four frames, one per yield, before building the replay state from the loaded video.
    /// </summary>
    private IEnumerator loadrep()
    {
        yield return 0;
        yield return 0;
        yield return 0;
        yield return 0;
        GameCenter.battleVideoSystem.InitBattleVideoInfo();
    }


    #endregion


    #region 部署与强制同步


    /// <summary>
    /// End-turn click handler. In non-PVE battles, while the opponent is still getting ready, it
    /// only shows a throttled popup. It then requires the deploy phase and live play, routes the
    /// guided battle to its controller, and asks for confirmation when the player has an affordable
    /// card but has deployed nothing.
    /// </summary>
    private void ClickEndTrunBu()
    {
        if (GameCenter.battleSystem.fightType != FightType.PVE战役
            && GameCenter.battleSystem.fightType != FightType.PVE星海
            && isWatitng)
        {
            // Uses milliseconds since midnight: a click 1200 ms after the last popup shows a new
            // one, a click 600 ms after does not.
            if ((int)DateTime.Now.TimeOfDay.TotalMilliseconds - watitngTime >= 1000)
            {
                watitngTime = (int)DateTime.Now.TimeOfDay.TotalMilliseconds;
                GameObject popItemObj = Instantiate(popTips);
                popItemObj.GetComponent<PopItem>().linktext.text = "对手还在准备中请稍后出拳";
                popItemObj.transform.SetParent(公告位置.parent);
                popItemObj.transform.localPosition = 公告位置.transform.localPosition;
                popItemObj.transform.localScale = 公告位置.transform.localScale;
            }
            return;
        }


        // Ending the turn is possible only in the deploy phase and never during replay.
        if (GameCenter.battleSystem.State.当前阶段 != 游戏阶段.部署阶段) return;
        if (GameCenter.battleSystem.State.录像回放) return;

        // In the guided battle the guide controller ends the turn instead of a server request, and
        // the wait mask still goes up as in EndTrun.
        if (Singleton<BattleGuideController>.Instance != null && Singleton<BattleGuideController>.Instance.IsBattleGuide)
        {
            //开局第一步出拳过早时教学弹框还未弹出，此时不允许出拳
            if (!UIGuideManagerForm.Instance.isCanUseFist)
            {
                return;
            }
            UIGuideManagerForm.Instance.DoGuide(ConditionType.出拳点击, 0);
            Singleton<BattleGuideController>.Instance.ClickEndTrunBu();
            UIGuideManagerForm.Instance.isCanUseFist = false;
            首次点击出拳 = false;
            GameCenter.battleSystem.msgType.Add(10001);
            WaitMask.SetActive(true);
            return;
        }

        // Ready提示 is shown only when no hand card is affordable, so the confirm window appears
        // when a card could still be played but nothing was deployed this round.
        if (首次点击出拳 == false && Ready提示.activeSelf == false && GameCenter.battleSystem.本地玩家数据.本轮部署方案.Count == 0)
        {
            确认回合结束窗口.SetActive(true);
            return;
        }

        首次点击出拳 = false;


        EndTrun();

    }

    /// <summary>
    /// Deselects any card, sends the gathered deploy batch (except in the guided battle), pushes
    /// 10001 onto msgType, shows the wait mask and arms the 10 second reply watchdog in Update.
    /// </summary>
    public void EndTrun()
    {
        // Deselecting first closes the burn zone and threat display before the batch is sent.
        使用卡牌(null);

        if (Singleton<BattleGuideController>.Instance == null || !Singleton<BattleGuideController>.Instance.IsBattleGuide)
        {
            ReqDeployMessage deployMessage = new ReqDeployMessage();
            deployMessage.Deploys = this.deploys;
            Networker.Instance.SendMessage(deployMessage, deployMessage.GetId());
            
            GameCenter.battleSystem.State.Logdebug("消息  ReqDeployMessage ID " + deployMessage.GetId(), "发送时间  ==============  " + DateTime.Now);
            // The batch is cleared right after sending, so the next round starts empty.
            deploys.Clear();
        }

        GameCenter.battleSystem.msgType.Add(10001);
        WaitMask.SetActive(true);
        GameCenter.battleSystem.State.Logdebug("开始等待部署消息返回 ==============  " + DateTime.Now);

        // Timestamp for the watchdog; OnResDeploye stops it by clearing isDeploye.
        deployeTime = (int) DateTime.Now.TimeOfDay.TotalMilliseconds;
        isDeploye = true;

    }

    /// <summary>
    /// Handles the server's answer to the deploy batch. The first error uploads the log and starts
    /// a reconnect and returns with the watchdog still armed; later errors are reconciled like a
    /// success. Each returned placement is applied where the local grid does not already show that
    /// card.
    /// </summary>
    public void OnResDeploye(ResDeployedMessage msg)
    {

        if (msg.Error != 0 && IsAutoErrorLog == false)
        {
            SendLog();
            IsAutoErrorLog = true;

            // Returning here leaves isDeploye set and the wait mask up until the reconnect
            // resolves.
            GameCenter.reconnectSystem.StartReconnect();

            return;
        }

        for (int i = 0; i < msg.Deploys.Count; i++)
        {
            // Entries at X 100 and above are burn and withdrawal codes, which this loop skips.
            if (msg.Deploys[i].X >= 100) //服务器上传的肯定是部署阶段添加的方案
            {
                continue;
            }

            //检测同一格子是否存在两个方案
            if (msg.Deploys[i].Fighter == FighterType.玩家单位)
            {
                // A unit placement is applied only when the cell shows no unit or a different
                // card. For a different card, the card with the server's GUID is withdrawn from
                // its current cell, refunding its mana, before being placed at the server's cell.
                if (CellsGird[msg.Deploys[i].X, msg.Deploys[i].Y].已部署单位HandCard == null)
                {
                    确认使用卡牌(msg.Deploys[i]);
                }

                else
                {
                    if (CellsGird[msg.Deploys[i].X, msg.Deploys[i].Y].已部署单位HandCard.CARDGUID != msg.Deploys[i].Guid)
                    {
                        确认取消部署(msg.Deploys[i].Guid);
                        确认使用卡牌(msg.Deploys[i]);
                    }
                }

            }

            else if (msg.Deploys[i].Fighter == FighterType.法术或诡计)
            {
                // Spell and trick placements are reconciled the same way against the cell's
                // OtherCard slot.
                if (CellsGird[msg.Deploys[i].X, msg.Deploys[i].Y].OtherCard == null)

                {
                    确认使用卡牌(msg.Deploys[i]);
                }
                else
                {
                    if (CellsGird[msg.Deploys[i].X, msg.Deploys[i].Y].OtherCard.CARDGUID != msg.Deploys[i].Guid)
                    {
                        确认取消部署(msg.Deploys[i].Guid);
                        确认使用卡牌(msg.Deploys[i]);
                    }
                }
            }
        }

        // Stops the watchdog and lifts the reconnect guard so Update resumes normal processing.
        isDeploye = false;
        deployeTime = 0;
        isBattleReconnect = false;

        GameCenter.battleSystem.State.Logdebug("接收到部署消息返回 ==============  " + DateTime.Now);
        WaitMask.SetActive(false);
    }

    #endregion

    #region 卡牌处理

    /// <summary>
    /// Creates the hand-card UI for a card a player gains. In replay both sides go to
    /// replayHandZone[Pindex], keyed by Pindex 0 or 1; in live play the local player's card goes to
    /// HandCardsZone and the opponent's to EnHandCardsZone using the opponent prefab. During the
    /// swap phase the local card is also written into the next swap slot.
    /// </summary>
    internal void 获得卡牌表现(int Pindex, 手牌 card, BattleState.获得卡牌表现枚举 表现方式, float 延迟 = 0)
    {

        if (GameCenter.battleSystem.State.录像回放)
            //如果是录像回放的话，直接放到特定区域
        {
            // In replay, player index 0 is stored in MyHandCards and any other index in
            // EmHandCards, regardless of 本机玩家编号.
            GameObject go2 = Instantiate(Card_inHand);
            BattleUI_HandCard handui2 = go2.GetComponent<BattleUI_HandCard>();
            go2.transform.SetParent(replayHandZone[Pindex]);
            go2.transform.localPosition = Vector3.zero;
            go2.transform.localScale = new Vector3(1, 1, 1);
            if (Pindex == 0)
                MyHandCards.Add(card.GUID, handui2);
            else
                EmHandCards.Add(card.GUID, handui2);
            handui2.初始化(this, Pindex);

            handui2.更新卡牌(card);
            handui2.显示出卡牌(表现方式, 延迟);

            if (GameCenter.battleSystem.State.当前阶段 == 游戏阶段.换牌阶段)
            {
                addChangeCard(card);
            }
            // Marks that a card appeared so RepFast may apply one pending card operation.
            isAddCard = true;
            return;
        }

        if (Pindex == GameCenter.battleSystem.本机玩家编号)
        {
            GameObject go = Instantiate(Card_inHand);
            BattleUI_HandCard handui = go.GetComponent<BattleUI_HandCard>();
            go.transform.SetParent(HandCardsZone);
            // Local cards start 10 units below the zone origin, unlike opponent cards, which start
            // at the origin.
            go.transform.localPosition = new Vector3(0, -10, 0);
            go.transform.localScale = new Vector3(1, 1, 1);
            MyHandCards.Add(card.GUID, handui);
            handui.初始化(this, Pindex);

            handui.更新卡牌(card);
            handui.显示出卡牌(表现方式, 延迟);

            if (GameCenter.battleSystem.State.当前阶段 == 游戏阶段.换牌阶段)
            {
                addChangeCard(card);
            }
        }
        else
        {
            GameObject go = Instantiate(EnCard_inHand);
            BattleUI_HandCard handui = go.GetComponent<BattleUI_HandCard>();
            go.transform.SetParent(EnHandCardsZone);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            EmHandCards.Add(card.GUID, handui);
            handui.初始化(this, Pindex);

            handui.更新卡牌(card);
            handui.显示出卡牌(表现方式, 延迟);

        }

    }


    /// <summary>
    /// Simulated opponent swap: takes the first one to three enemy cards in dictionary order, hides
    /// their UI and recreates the UI under the same GUIDs with the same card data, shown as drawn
    /// from the deck. Player index 1 is used for the new cards.
    /// </summary>
    public void changeEmHandCards()
    {

        // The int overload of Random.Range excludes the maximum, so 1 to 3 cards are taken.
        int neednum = UnityEngine.Random.Range(1, 4);
        Dictionary<int, 手牌> 将被换掉的牌组 = new Dictionary<int, 手牌>();
        foreach (var p in EmHandCards)
        {
            if (neednum <= 0) break;
            将被换掉的牌组.Add(p.Key, p.Value.Card);
            neednum--;
        }
        // Cards are removed in a separate pass because EmHandCards cannot be changed while the
        // first loop enumerates it.
        foreach (var p in 将被换掉的牌组)
        {
            BattleUI_HandCard res = EmHandCards[p.Key];
            EmHandCards.Remove(p.Key);
            res.隐藏卡牌(BattleState.失去卡牌表现枚举.正常, 0);
        }

        foreach (var p in 将被换掉的牌组)
        {
            GameObject go = Instantiate(EnCard_inHand);
            BattleUI_HandCard handui = go.GetComponent<BattleUI_HandCard>();
            go.transform.SetParent(EnHandCardsZone);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            EmHandCards.Add(p.Key, handui);
            handui.初始化(this, 1);

            handui.更新卡牌(p.Value);
            handui.显示出卡牌(BattleState.获得卡牌表现枚举.从牌库获得, 0);

        }


    }



    internal void 表现额外法力(int 所属玩家INDEX, int 额外法力, int x, int y)
    {
        StartCoroutine(manaanim(所属玩家INDEX, 额外法力, x, y));
    }
    /// <summary>
    /// Spawns one flying mana effect per point of |额外法力|, 0.1 s apart. Positive values fly from the
    /// cell toward the owner's mana label and negative values from the label to the cell; the cell
    /// point is 60 units above the landpoint's parent. A value of -3 spawns three effects at 0, 0.1
    /// and 0.2 s.
    /// </summary>
    private IEnumerator manaanim(int 所属玩家INDEX, int 额外法力, int x, int y)
    {
        for (int i = 0; i < Mathf.Abs(额外法力); i++)
        {
            Transform pos = 所属玩家INDEX == GameCenter.battleSystem.本机玩家编号 ? ManaNum.transform : EnManaNum.transform;
            GameObject go = Instantiate(额外法力表现特效, pos.parent);
            if (额外法力 > 0)
            {
                go.GetComponent<manafly>().初始化(CellsGird[x, y].landpoint.transform.parent.position + Vector3.up * 60, pos.position);
            }
            else
            {
                go.GetComponent<manafly>().初始化(pos.position, CellsGird[x, y].landpoint.transform.parent.position + Vector3.up * 60f);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Optional delay, then the card-gain effect is placed on the trigger cell, or at the center
    /// hint position when there is no trigger cell; the effect gets the card ID and the center
    /// position.
    /// </summary>
    internal IEnumerator 表现异能产生卡牌(Vect 触发格, int iD, float 延迟)
    {
        if (延迟 > 0)
        {
            yield return new WaitForSeconds(延迟);
        }
        GameObject go = Instantiate(异能产生卡牌表现特效);
        if (触发格 != null)
        {
            go.transform.SetParent(CellsGird[触发格.X, 触发格.Y].landpoint.transform.parent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
        }
        else
        {
            // Without a trigger cell the effect is parented to cell [0, 0] only to set its scale,
            // then reparented to the center hint spot; SetParent keeps world values by default, so
            // the effect keeps the scale it had under that cell.
            go.transform.SetParent(CellsGird[0, 0].landpoint.transform.parent);
            go.transform.localScale = Vector3.one;
            go.transform.SetParent(中心提示位置);
            go.transform.localPosition = Vector3.zero;
        }

        go.GetComponent<getcardefc>().初始化(iD, 中心提示位置.position);
    }

    /// <summary>
    /// Plays the card-return effect under the given transform and sends it toward the center hint
    /// position.
    /// </summary>
    internal void 表现回手卡牌(Transform pa, int iD)
    {
        GameObject go = Instantiate(异能回手卡牌表现特效);
        go.transform.SetParent(pa);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.GetComponent<getcardefc>().初始化(iD, 中心提示位置.position);
    }

    /// <summary>
    /// Plays the illusion-vanish effect under the given transform with the given sprite.
    /// </summary>
    internal void 表现幻像消失(Transform pa, Sprite iD)
    {
        GameObject go = Instantiate(幻像消失表现特效);
        go.transform.SetParent(pa);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.GetComponent<SpriteRenderer>().sprite = iD;
    }


    /// <summary>
    /// Delayed wrapper: waits when the delay is positive, then calls the immediate overload.
    /// </summary>
    internal IEnumerator 表现克隆卡牌(int x, int y, int iD, float 算出延迟时间)
    {
        if (算出延迟时间 > 0)
        {
            yield return new WaitForSeconds(算出延迟时间);
        }
        表现克隆卡牌(x, y, iD);
    }


    /// <summary>
    /// Plays the clone effect on the given cell and sends it toward the center hint position.
    /// </summary>
    internal void 表现克隆卡牌(int 触发格X, int 触发格Y, int iD)
    {
        GameObject go = Instantiate(克隆卡牌表现特效);
        go.transform.SetParent(CellsGird[触发格X, 触发格Y].landpoint.transform.parent);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.GetComponent<getcardefc>().初始化(iD, 中心提示位置.position);
    }

    /// <summary>
    /// Plays the shake on layer 1 and the death state on layer 0 of the fist animator at index v,
    /// and a sound.
    /// </summary>
    internal void 拳头毁灭动画(int v)
    {
        ArmAnimator[v].Play("fistDeadshake", 1);
        ArmAnimator[v].Play("Dead", 0);
        AudioPlayer.PlayUI("EXPLOSION_Long_Distant_with_Tail_stereo");
    }
    #endregion
    /// <summary>
    /// Guide pointer positions are registered after Awake, once Unity has positioned the UI.
    /// </summary>
    void Start()
    {
        initGuidePos();
    }
    #region Update
    
    // Update is called once per frame
    
    void Update()
    {
        // Counts down the five-click window; the frame that finds it below zero resets both the
        // time and the click count.
        if (m_clickTime > 0)
        {
            m_clickTime -= Time.deltaTime;
        }
        else if (m_clickTime < 0)
        {
            m_clickTime = 0;
            m_clickCount = 0;
        }

        // During the guided battle the guide controller takes the frame, and everything below,
        // including the watchdog, replay and message queue, is skipped.
        if (Singleton<BattleGuideController>.Instance.IsBattleGuide)
        {
            Singleton<BattleGuideController>.Instance.Update(Time.deltaTime);
            return;
        }

        if (isDeploye)
        {
            // No reply 10 seconds after sending starts a reconnect once: sent at 30,000 ms and
            // still waiting at 40,000 ms triggers it.
            if ((int) DateTime.Now.TimeOfDay.TotalMilliseconds - deployeTime >= 10000 && !isBattleReconnect)
            {
                GameCenter.reconnectSystem.StartReconnect();
                isBattleReconnect = true;
            }
        }
        // While reconnecting, nothing else in the frame runs until OnResDeploye clears the flag.
        if (isBattleReconnect)
        {
            return;
        }
        if (GameCenter.battleSystem.State.录像回放)
        {
            // A paused or finished replay stops advancing and keeps the current display.
            if (暂停录像 || GameCenter.battleSystem.State.当前阶段 == 游戏阶段.战斗结束阶段)
            {
                return;
            }
            // Past the last recorded round, the loser's fist destruction at index 1 −
            // ResultInfo.Vectory plays once, guarded by IsVictoryOrDefeat.
            if (GameCenter.battleSystem.State.回合数 >= GameCenter.battleVideoSystem.BattleVideoInfo.RoundInfos.Count)
            {
                if (GameCenter.battleSystem.State.IsVictoryOrDefeat == false)
                {
                    拳头毁灭动画(1 - GameCenter.battleVideoSystem.BattleVideoInfo.ResultInfo.Vectory);
                    GameCenter.battleSystem.State.IsVictoryOrDefeat = true;
                }

                return;
            }
        }

        提示间隔 -= Time.deltaTime;
        // Advances battle time by the frame time plus at most 1 second of guide time: 0.016 s with
        // 教学时间 2.5 passes 1.016.
        GameCenter.battleSystem.State.经过时间(Time.deltaTime + Math.Min(1, 教学时间), Time.deltaTime, Player.PlayerData.PVE_TotalNum);


        // Zeroing here ensures guide time is counted only once.
        教学时间 = 0;//清空教学用时


        // Labels are refreshed only when either side's remaining mana differs from the last seen
        // values; 每轮法力回复表现 zeroes those values so the next frame refreshes.
        if (oldmana[0] != GameCenter.battleSystem.State.玩家状态[0].剩余法力 || oldmana[1] != GameCenter.battleSystem.State.玩家状态[1].剩余法力)
        {
            oldmana[1] = GameCenter.battleSystem.State.玩家状态[1].剩余法力;
            oldmana[0] = GameCenter.battleSystem.State.玩家状态[0].剩余法力;
            更新法力UI(true);
        }

        if (GameCenter.battleSystem.State.录像回放)
        {
            if (GameCenter.battleSystem.State.回合数 <= 0)
            {
                // At round 0 or below the replay clock uses the swap-phase text; later rounds
                // include the round number and the elapsed round time.
                replaytime.text = string.Format(LanguageTool.GetTextByKey("战场录像回放换牌"), Environment.NewLine,
                    GameCenter.battleSystem.State.回合经过时间); //部署阶段 · 剩余时间
            }
            else
            {
                replaytime.text = string.Format(LanguageTool.GetTextByKey("战场录像回放"), GameCenter.battleSystem.State.回合数,
                    Environment.NewLine, GameCenter.battleSystem.State.回合经过时间); //部署阶段 · 剩余时间
            }

            if (GameCenter.battleSystem.State.当前阶段 == 游戏阶段.战斗开始阶段)
            {
                return;
            }
            // Shows remaining mana alone when it equals the round's mana, else remaining/round: 3
            // of 5 shows "3/5".
            repmana[0].text = GameCenter.battleSystem.State.玩家状态[0].剩余法力 == GameCenter.battleSystem.State.玩家状态[0].本轮法力
                ? string.Format("{0}", GameCenter.battleSystem.State.玩家状态[0].剩余法力)
                : string.Format("{0}/{1}", GameCenter.battleSystem.State.玩家状态[0].剩余法力,
                    GameCenter.battleSystem.State.玩家状态[0].本轮法力);

            repmana[1].text = GameCenter.battleSystem.State.玩家状态[1].剩余法力 == GameCenter.battleSystem.State.玩家状态[1].本轮法力
                ? string.Format("{0}", GameCenter.battleSystem.State.玩家状态[1].剩余法力)
                : string.Format("{0}/{1}", GameCenter.battleSystem.State.玩家状态[1].剩余法力,
                    GameCenter.battleSystem.State.玩家状态[1].本轮法力);
            // Applies every recorded operation that is due at the current replay time.
            录像推移();

            录像已准备提示[0].SetActive(GameCenter.battleSystem.State.玩家状态[0].结束部署);
            录像已准备提示[1].SetActive(GameCenter.battleSystem.State.玩家状态[1].结束部署);
            return;
        }

        // A closed room stops the per-frame work below.
        if (GameCenter.battleSystem.State.当前阶段 == 游戏阶段.房间关闭阶段)
        {
            return;
        }

        // The thinking marker stays visible only while the local side has finished deploying and
        // waits for the opponent.
        对方思考中提示.SetActive(GameCenter.battleSystem.State.当前阶段 == 游戏阶段.己方结束部署等待对手阶段);

        RalsaRa.MsgType message = RalsaRa.MsgType.none;
        bool flag = false;

        DateTime 计算Useage = DateTime.Now;
        if (GameCenter.battleSystem.msgType.Count > 0)
        {
            flag = true;
        }
        if ((DateTime.Now - 计算Useage).TotalSeconds > 0.5)
        {
            UnityEngine.Debug.LogError(DateTime.Now - 计算Useage);
        }
        while (flag)
        {
            // Handles the head of the shared queue, removes it, and loops until the queue is
            // empty. The listed cases either do nothing or adjust the phase and UI.
            message = (RalsaRa.MsgType)GameCenter.battleSystem.msgType[0];
            switch (message)
            {
                case RalsaRa.MsgType.none:
                {
                    return;
                }

                case RalsaRa.MsgType.Talk:
                case RalsaRa.MsgType.S2C_双方都已进入房间_战斗开始:
                case RalsaRa.MsgType.S2C_确认烧卡:
                case RalsaRa.MsgType.S2C_确认使用卡牌:
                case RalsaRa.MsgType.S2C_确认取消部署:
                case RalsaRa.MsgType.S2C_部署阶段15秒倒计时开始:
                case RalsaRa.MsgType.S2C_部署阶段结束:
                case RalsaRa.MsgType.S2C_初始部署通知:
                {
                    break;
                }

                // A defeat or victory arriving while still waiting for the opponent to join leaves
                // the battle at once.
                case RalsaRa.MsgType.S2C_游戏失败:
                {
                    WaitMask.SetActive(false);
                    if (GameCenter.battleSystem.State.当前阶段 == 游戏阶段.等待玩家加入阶段)
                    {
                        返回菜单();
                    }
                    break;
                }

                case RalsaRa.MsgType.S2C_游戏获胜:
                {
                    WaitMask.SetActive(false);
                    if (GameCenter.battleSystem.State.当前阶段 == 游戏阶段.等待玩家加入阶段)
                    {
                        返回菜单();
                    }
                    break;
                }

                // The local side has ended deployment: the phase moves to waiting for the opponent
                // and the end-turn button hides.
                case RalsaRa.MsgType.C2S_结束部署:
                {
                    GameCenter.battleSystem.State.当前阶段 = 游戏阶段.己方结束部署等待对手阶段;
                    EndTurnButton.gameObject.SetActive(false);
                    break;
                }

                // The swap phase starts here; CardChangeBegin and 获得卡牌表现 check for this phase.
                case RalsaRa.MsgType.S2C_换牌阶段开始:
                {
                    GameCenter.battleSystem.State.当前阶段 = 游戏阶段.换牌阶段;
                    break;
                }

                case RalsaRa.MsgType.S2C_同步服务器随机种子:
                {
                    break;
                }
            }

            // Removal is guarded because a handler above can clear the queue (返回菜单 does).
            if (GameCenter.battleSystem.msgType.Count > 0)
            {
                GameCenter.battleSystem.msgType.RemoveAt(0);
            }
            flag = GameCenter.battleSystem.msgType.Count > 0;
        }

        if ((DateTime.Now - 计算Useage).TotalSeconds > 0.5)
        {
            UnityEngine.Debug.LogError(DateTime.Now - 计算Useage);
        }

        #region 聊天信息更新

        // Chat bubbles hide 5 seconds after ShowChatMsg, on the frame the timer is found below
        // zero.
        if (m_selfChatTime > 0)
        {
            m_selfChatTime -= Time.deltaTime;
        }
        else if (m_selfChatTime < 0)
        {
            m_slefChatMsgPanel.SetActive(false);
            m_selfChatTime = 0;
        }

        if (m_targetChatTime > 0)
        {
            m_targetChatTime -= Time.deltaTime;
        }
        else if (m_targetChatTime < 0)
        {
            m_targetChatMsgPanel.SetActive(false);
            m_targetChatTime = 0;
        }

        #endregion
    }
    #endregion
    #region 生成法术提示

    /// <summary>
    /// Places a spell hint on the trigger cell, using the local prefab when the owner is the same
    /// object as 本地玩家数据 and the enemy prefab otherwise.
    /// </summary>
    internal void 生产法术提示(dCard 相关卡牌, playBattleData owenPlayer, int 触发坐标X, int 触发坐标Y)
    {
        GameObject go = Instantiate(owenPlayer == GameCenter.battleSystem.本地玩家数据 ? 我方法术提示预制件 : 敌方法术提示预制件);
        go.transform.SetParent(CellsGird[触发坐标X, 触发坐标Y].landpoint.transform);
        // Keeps the prefab's mirroring sign while forcing the size to 1: an x scale of -0.8
        // becomes -1.
        go.transform.localScale = new Vector3(Math.Sign(go.transform.localScale.x) * 1, 1, 1);
        go.transform.localPosition = Vector3.zero;
        go.GetComponent<spellTip>().初始化法术提示(相关卡牌 as dCard_Other);
    }
    #endregion


    #region replayEvent

    /// <summary>
    /// Number of swap-end operations applied during replay.
    /// </summary>
    private int changeCount = 0;
    /// <summary>
    /// Index of the next recorded operation; RepNext, RepBack and RepRest reset it to 0 and the
    /// replay loops skip older rounds again.
    /// </summary>
    private int nextmove = 0;
    /// <summary>
    /// Side of the last recorded swap selection; replayChangeCard reads it to choose the order in
    /// which the two swaps run.
    /// </summary>
    private bool isEnemy = false;
    /// <summary>
    /// Applies recorded operations in order while they belong to the current round and their
    /// recorded time is not later than the replay clock. Operations from earlier rounds are stepped
    /// over, and one from a later round stops the walk.
    /// </summary>
    private void 录像推移()
    {
        if (GameCenter.battleSystem.State.回合数 >= GameCenter.battleVideoSystem.BattleVideoInfo.RoundInfos.Count)
        {
            return;
        }
        if (nextmove >= GameCenter.battleVideoSystem.BattleVideoInfo.OperateInfos.Count)
        {
            return;
        }
        while (nextmove < GameCenter.battleVideoSystem.BattleVideoInfo.OperateInfos.Count)
        {
            OperateInfo info = GameCenter.battleVideoSystem.BattleVideoInfo.OperateInfos[nextmove];
            //录像记录的回合数小于当前回合数，直接移动下一步
            if (info.Round < GameCenter.battleSystem.State.回合数)
            {
                nextmove++;
            }
            //录像记录的回合数大于当前回合数，直接跳出，停止循环
            else if (info.Round > GameCenter.battleSystem.State.回合数)
            {
                return;
            }
            else
            {
                //录像记录的回合数等于当前轮数，检查操作经过时间是否比当前回合经过时间长
                if (info.DurationRoundTime > GameCenter.battleSystem.State.回合经过时间 * 1000) //转换为毫秒
                {
                    // Recorded times are milliseconds and the clock is seconds: at 2.5 s only
                    // operations recorded at 2500 ms or less are applied.
                    return;
                }
                {
                    Deploy deploy;
                    switch ((玩家操作记录类型)info.OperateType)
                    {
                        case 玩家操作记录类型.使用卡牌:
                            deploy = new Deploy();
                            deploy.CardId = info.Deploy.CardId;
                            deploy.Guid = info.Deploy.Guid;
                            deploy.Round = info.Deploy.Round;
                            deploy.X = info.Deploy.X;
                            deploy.Y = info.Deploy.Y;
                            deploy.Fighter = info.Deploy.Fighter;
                            // BoxerIndex 1 replays as the opponent and any other index as the
                            // local side.
                            确认使用卡牌(deploy, info.BoxerIndex == 1);

                            break;
                        case 玩家操作记录类型.取消使用卡牌:
                            deploy = new Deploy();
                            deploy.CardId = info.Deploy.CardId;
                            deploy.Guid = info.Deploy.Guid;
                            deploy.Round = info.Deploy.Round;
                            deploy.X = info.Deploy.X;
                            deploy.Y = info.Deploy.Y;
                            deploy.Fighter = info.Deploy.Fighter;

                            确认取消部署(deploy.Guid, info.BoxerIndex == 1);
                            break;
                        case 玩家操作记录类型.烧卡:
                            确认烧卡(info.Deploy.Guid, info.BoxerIndex == 1);
                            break;
                        case 玩家操作记录类型.部署结束:
                            // Sets the marker that Update shows through 录像已准备提示.
                            GameCenter.battleSystem.State.玩家状态[info.BoxerIndex].结束部署 = true;
                            break;
                        case 玩家操作记录类型.部署阶段结束:
                            GameCenter.battleSystem.State.Logdebug("录像推移  ==  玩家操作记录类型.部署阶段结束 == BattleUI_Sys == 738 == seed ==", info.Seed);
                            // Reseeds the battle's random source with the recorded seed before
                            // resolving the round, so later random draws follow that seed.
                            GameCenter.battleSystem.randomFactory = new RandomFactory(info.Seed);
                            部署阶段结束();
                            break;
                        case 玩家操作记录类型.投降:
                            GameCenter.battleSystem.State.客户端中心提示("玩家投降", GameCenter.battleSystem.State.玩家状态[info.BoxerIndex].名称);
                            GameCenter.battleSystem.State.Logdebug("玩家操作记录类型.投降  玩家投降");
                            // A surrender ends the replay: with the phase set to 战斗结束阶段, Update
                            // stops advancing.
                            GameCenter.battleSystem.State.当前阶段 = 游戏阶段.战斗结束阶段;
                            拳头毁灭动画(info.BoxerIndex);
                            break;
                        case 玩家操作记录类型.换卡:
                            replaySelectCard(info.Deploy.Guid, info.BoxerIndex == 1);
                            break;
                        case 玩家操作记录类型.换卡结束:
                            replayChangeCard(info.Deploy.Guid, info.BoxerIndex == 1);
                            // The swap end closes round 0: the round counter advances and the
                            // clock restarts, so the next operations match the first played round.
                            changeCount += 1;
                            GameCenter.battleSystem.State.回合数 += 1;
                            GameCenter.battleSystem.State.回合经过时间 = 0;
                            break;
                        default:
                            break;
                    }

                    nextmove++;
                }
            }
        }
    }
    private List<int> m_replyaChangeCardSelf = new List<int>();
    private List<int> m_replyaChangeCardEnemy = new List<int>();
    /// <summary>
    /// Stores a recorded swap selection in the list for its side and remembers that side.
    /// </summary>
    private void replaySelectCard(int guid, bool enemy = false)
    {
        if (!enemy)
        {
            m_replyaChangeCardSelf.Add(guid);
        }
        else
        {
            m_replyaChangeCardEnemy.Add(guid);
        }
        isEnemy = enemy;
    }

    /// <summary>
    /// Runs both recorded swaps and empties the lists. If the last selection came from the
    /// opponent, the local swap runs first; otherwise the opponent's does.
    /// </summary>
    private void replayChangeCard(int seed, bool enemy = false)
    {
        if (isEnemy)
        {
            GameCenter.battleSystem.State.执行换卡(m_replyaChangeCardSelf, GameCenter.battleSystem.本地玩家数据);
            m_replyaChangeCardSelf.Clear();
            GameCenter.battleSystem.State.执行换卡(m_replyaChangeCardEnemy, GameCenter.battleSystem.敌对玩家数据);
            m_replyaChangeCardEnemy.Clear();
        }
        else
        {
            GameCenter.battleSystem.State.执行换卡(m_replyaChangeCardEnemy, GameCenter.battleSystem.敌对玩家数据);
            m_replyaChangeCardEnemy.Clear();
            GameCenter.battleSystem.State.执行换卡(m_replyaChangeCardSelf, GameCenter.battleSystem.本地玩家数据);
            m_replyaChangeCardSelf.Clear();
        }
    }

    // 录像
    private IEnumerator LoadingOver()
    {
        // The loading overlay is hidden 0.4 s after hand setup or replay setup.
        yield return new WaitForSeconds(0.4f);
        LoadingUI.SetActive(false);
    }

    #endregion


    #region 显示与修改

    /// <summary>
    /// Copies both players' life values into the labels and logs them.
    /// </summary>
    public void 更新玩家血条()
    {
        P1BloodBar.text = GameCenter.battleSystem.本地玩家数据.生命.ToString();
        P2BloodBar.text = GameCenter.battleSystem.敌对玩家数据.生命.ToString();
        GameCenter.battleSystem.State.Logdebug("收到部署 刷新血量  ==========   【自己】 ======  ", GameCenter.battleSystem.本地玩家数据.生命, "=====  【对手】 ====  ", GameCenter.battleSystem.敌对玩家数据.生命);
    }

    /// <summary>
    /// Removes the card from the owner's hand dictionary and plays its exit with the given style
    /// and delay. The GUID must be present in that side's dictionary.
    /// </summary>
    internal void 失去卡牌(int GUID, int pindex, BattleState.失去卡牌表现枚举 表现方式, float 延迟)
    {
        BattleUI_HandCard target = null;
        if (pindex == GameCenter.battleSystem.本机玩家编号)
        {            
            target = MyHandCards[GUID];
            MyHandCards.Remove(GUID);
        }
        else
        {
            target = EmHandCards[GUID];
            EmHandCards.Remove(GUID);
        }
        target.隐藏卡牌(表现方式,延迟);
    }

    /// <summary>
    /// Settings cannot be opened during the guided battle.
    /// </summary>
    public void OpenSetting()
    {
        if (Singleton<BattleGuideController>.Instance != null && Singleton<BattleGuideController>.Instance.IsBattleGuide)
        {
            return;
        }
        设置界面.SetActive(true);
    }

    /// <summary>
    /// Victory sequence: closes settings, marks the room closed, destroys the opponent's fist at
    /// index 1 and shows a reason hint. After 2 seconds it plays the sound, shows the win panel and
    /// its "in" animation, which switches to a looping "idle" on completion.
    /// </summary>
    internal IEnumerator 获胜()
    {

        设置界面.SetActive(false);
        GameCenter.battleSystem.State.当前阶段 = 游戏阶段.房间关闭阶段;
        GameCenter.battleSystem.State.阶段经过时间 = 0;
        拳头毁灭动画(1);
        switch (this.结束原因)
        {
            case BattleState.游戏结束原因.玩家投降:
                // Surrender text pops on the middle row of column 4 − 3 × 本机玩家编号: column 4 when
                // the local index is 0, column 1 when it is 1.
                CellsGird[4 - GameCenter.battleSystem.本机玩家编号 * 3, 1].PopText(string.Format(LanguageTool.GetTextByKey("战斗_对手投降")), 0);
                break;
            case BattleState.游戏结束原因.回合数平局随机胜负:
                Pop中心提示(LanguageTool.GetTextByKey("最终回合生命相同"));
                break;
            case BattleState.游戏结束原因.回合数上限:
                Pop中心提示(LanguageTool.GetTextByKey("生命高的玩家获胜"));
                break;
            case BattleState.游戏结束原因.平局随机胜负:
                Pop中心提示(LanguageTool.GetTextByKey("最终回合生命相同"));
                break;
        }
        // The 2 second wait lets the fist destruction and the hint play before the panel covers
        // them.
        yield return new WaitForSeconds(2);
        AudioPlayer.PlayUI("Victory");
        获胜画面.SetActive(true);

        // Complete also fires at the end of each idle loop, so the handler sets the same looping
        // idle again.
        m_winSpine.AnimationState.SetAnimation(0, "in", false);
        m_winSpine.AnimationState.Complete += Win_AnimationState_End;

        switch (this.结束原因)
        {
            case BattleState.游戏结束原因.对方掉线:
                获胜画面文本.text = LanguageTool.GetTextByKey("对手掉线");
                break;
            case BattleState.游戏结束原因.玩家投降:
                获胜画面文本.text = LanguageTool.GetTextByKey("对手投降");
                break;
            case BattleState.游戏结束原因.回合数平局随机胜负:
                获胜画面文本.text = LanguageTool.GetTextByKey("最终回合生命相同");
                break;
            case BattleState.游戏结束原因.回合数上限:
                获胜画面文本.text = LanguageTool.GetTextByKey("生命高的玩家获胜");
                break;
            case BattleState.游戏结束原因.平局随机胜负:
                获胜画面文本.text = LanguageTool.GetTextByKey("最终回合生命相同");
                break;


        }
    }

    /// <summary>
    /// Completion handler for the win Spine: any finished track switches it to the looping idle.
    /// </summary>
    private void Win_AnimationState_End(TrackEntry trackEntry)
    {
        m_winSpine.AnimationState.SetAnimation(0, "idle", true);
    }

    private void Fail_AnimationState_End(TrackEntry trackEntry)
    {
        m_failSpine.AnimationState.SetAnimation(0, "idle", true);
    }

    /// <summary>
    /// Defeat sequence: like 获胜, but it destroys the local fist at index 0 and has no surrender or
    /// disconnect hint.
    /// </summary>
    internal IEnumerator 失败()
    {
        设置界面.SetActive(false);
        GameCenter.battleSystem.State.当前阶段 = 游戏阶段.房间关闭阶段;
        GameCenter.battleSystem.State.阶段经过时间 = 0;
        拳头毁灭动画(0);
        switch (this.结束原因)
        {
            case BattleState.游戏结束原因.回合数平局随机胜负:
                Pop中心提示(LanguageTool.GetTextByKey("最终回合生命相同"));
                break;
            case BattleState.游戏结束原因.回合数上限:
                Pop中心提示(LanguageTool.GetTextByKey("生命高的玩家获胜"));
                break;
            case BattleState.游戏结束原因.平局随机胜负:
                Pop中心提示(LanguageTool.GetTextByKey("最终回合生命相同"));
                break;
        }
        yield return new WaitForSeconds(2);
        AudioPlayer.PlayUI("Defeat");
        失败画面.SetActive(true);
        //播放失败动画
        m_failSpine.AnimationState.SetAnimation(0, "in", false);
        m_failSpine.AnimationState.Complete += Fail_AnimationState_End;
    }

    #endregion

    #region 没有归类的  多为UI提示

    /// <summary>
    /// Closes the card info box and, when a card has already been burned this round, also resets
    /// the burn-zone hover state.
    /// </summary>
    internal void CloseCardTip()
    {
        CardInfobox.关闭();

        if (GameCenter.battleSystem.本地玩家数据.本轮烧卡 != null)
        {
            Exit燃烧卡牌区域();
        }


    }

    /// <summary>
    /// Opens the info box for the card at the given position, with an optional unit.
    /// </summary>
    internal void ShowCardTip(dCard 卡牌, Vector3 查询位置, 战场单位 UT = null)
    {
        CardInfobox.开启(卡牌, 查询位置, UT);
    }

    #endregion

    #region 初始化部分


    internal void 发现初始部署(战场状态 bsd)
    {
    }

    //如果能同步过来手牌，那么就不用先初始化再修正
    public void 初始化手牌(List<手牌> myhand, List<手牌> enhand)
    {
        // For each side, each card gets its template from DBtools, is added to that side's
        // CardInHand and is shown at once. The opponent's index is taken as 1 − 本机玩家编号, which
        // assumes player indices 0 and 1.
        if (myhand != null)
        {
            for (int i = 0; i < myhand.Count; i++)
            {
                手牌 each = myhand[i];
                each.模板 = DBtools.GetCardMod(each.ID);
                GameCenter.battleSystem.本地玩家数据.CardInHand.Add(each.GUID, each);
                FLogger.LogFormat("初始化自己手牌  = 卡牌ID = {0} = 卡牌guID = {1}", each.ID, each.GUID);
                // The -1 delay is passed to 显示出卡牌 together with 直接出现.
                获得卡牌表现(GameCenter.battleSystem.本机玩家编号, each, BattleState.获得卡牌表现枚举.直接出现, -1f);
            }
            // In the swap phase the slots are filled again in hand order, matching what 获得卡牌表现
            // already wrote through addChangeCard.
            if (GameCenter.battleSystem.State.当前阶段 == 游戏阶段.换牌阶段)
            {
                setChangeCards(myhand);
            }
        }
        if (enhand != null)
        {
            for (int i = 0; i < enhand.Count; i++)
            {
                手牌 each = enhand[i];
                each.模板 = DBtools.GetCardMod(each.ID);
                GameCenter.battleSystem.敌对玩家数据.CardInHand.Add(each.GUID, each);
                FLogger.LogFormat("初始化敌对玩家数据  = 卡牌ID = {0} = 卡牌guID = {1}", each.ID, each.GUID);
                获得卡牌表现(1 - GameCenter.battleSystem.本机玩家编号, each, BattleState.获得卡牌表现枚举.直接出现, -1f);
            }
        }
        // Loading is hidden 0.4 s after the hands are built.
        StartCoroutine(LoadingOver());
    }

    /// <summary>
    /// 仅仅在重连的时候会调用
    /// </summary>
    /// <param name="bsd"></param>
    private void 重连初始化战场(战场状态 bsd)
    {
        // Restores both mana values and the swap-phase flag from the reconnect data before the
        // local plan is rebuilt.
        GameCenter.battleSystem.State.玩家状态[1].剩余法力 = bsd.重连信息.p1Mana;
        GameCenter.battleSystem.State.玩家状态[0].剩余法力 = bsd.重连信息.p0Mana;
        GameCenter.battleSystem.State.存在换牌阶段 = bsd.是否存在换牌阶段;

        // The round cap is taken before the burn bonus and deploy costs are applied.
        本轮最大法力 = GameCenter.battleSystem.本地玩家数据.剩余法力;
        if (bsd.重连信息.本轮烧卡 != null)
        {
            // A burn already made this round returns its +1 mana and is recorded so another burn
            // is refused.
            GameCenter.battleSystem.本地玩家数据.剩余法力 += 1;
            GameCenter.battleSystem.本地玩家数据.本轮烧卡 = bsd.重连信息.本轮烧卡;
        }
        if (bsd.重连信息.本轮部署 != null)
        {
            GameCenter.battleSystem.本地玩家数据.本轮部署方案 = bsd.重连信息.本轮部署;
            // Each planned card is charged again and shown on its cell: starting from 4 with a
            // burn and planned costs 2 and 3, the result is 4 + 1 − 5 = 0. Every planned GUID must
            // be in MyHandCards.
            foreach (var x in bsd.重连信息.本轮部署)
            {
                var ui = this.MyHandCards[x.卡牌guID];
                var card = ui.Cardmod;
                GameCenter.battleSystem.本地玩家数据.剩余法力 -= ui.Card.实际费用;
                CellsGird[x.位置X, x.位置Y].生成部署卡牌UI(ui);
                ui.已部署 = CellsGird[x.位置X, x.位置Y];
            }
        }
        // The end-turn button is visible again after a reconnect.
        EndTurnButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// 暂时不考虑被冻结的单位状态转移
    /// </summary>
    /// <param name="战场中单位表"></param>
    public void 重生产单位(List<BaseFighter> 战场中单位表)
    {
        // Null or empty lists leave the field unchanged.
        if (战场中单位表 == null || 战场中单位表.Count == 0)
        {
            return;
        }
        for (int i = 0; i < 战场中单位表.Count; i++)
        {
            var t = 战场中单位表[i];
            // Each unit is spawned at its recorded cell with a 0.2 s delay.
            战场单位 单位 = GameCenter.battleSystem.State.生成战场单位(t.Id, t.X, t.Y, 0.2f, true);
            foreach (var b in t.Buffs)
            {
                UnitBuffMod bufmod = DBtools.GetBuffMod(b.Key);
                // A buff entry's value is its stack count, so the buff is applied that many times:
                // {buff 7: 3} applies buff 7 three times.
                for (int c = 0; c < b.Value; c++)
                {
                    GameCenter.battleSystem.State.操作BUFF(单位, bufmod, 0);
                }
            }
            if (t.Tes != null)
            {
                for (int j = 0; j < t.Tes.Count; j++)
                {
                    单位.已触发效应.Add(t.Tes[j].ToString());
                }
            }
            // Life is set after the buffs, so the recorded Hp replaces any change the buffs made
            // to it.
            单位.数据.生命 = t.Hp;
            GameCenter.battleSystem.State.更新单位显示(单位, 0.2f);
        }
    }

    /// <summary>
    /// Clears the board: deselects, destroys both sides' effect descriptions, undoes this round's
    /// plans, hides every hand card and removes every unit from the grid as a system exit.
    /// </summary>
    public void 清空战场()
    {
        使用卡牌(null);
        foreach (Transform obj in 我方触发效果说明区域)
        {
            Destroy(obj.gameObject);
        }

        foreach (Transform obj in 敌方触发效果说明区域)
        {
            Destroy(obj.gameObject);
        }

        // Plans are undone before the cards are deleted, since 取消之前部署 looks cards up in
        // MyHandCards and EmHandCards.
        取消之前部署();
        删除所有卡牌();
        战场单位[,] 战场信息 = GameCenter.battleSystem.State.当前部署;

        int length = 战场信息.GetLength(0);
        int length2 = 战场信息.GetLength(1);
        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < length2; j++)
            {
                战场单位 战场单位 = 战场信息[i, j];
                if (战场单位 != null)
                {
                    GameCenter.battleSystem.State.单位离场(战场单位, BattleState.单位离场表现枚举.系统);
                }
            }
        }
    }

    /// <summary>
    /// Clears both data hands, hides every card UI instantly, then empties both dictionaries.
    /// </summary>
    private void 删除所有卡牌()
    {
        GameCenter.battleSystem.本地玩家数据.CardInHand.Clear();
        GameCenter.battleSystem.敌对玩家数据.CardInHand.Clear();
        foreach (var curship in MyHandCards)
        {
            curship.Value.隐藏卡牌(BattleState.失去卡牌表现枚举.瞬间);
        }
        MyHandCards.Clear();
        foreach (var curship in EmHandCards)
        {
            curship.Value.隐藏卡牌(BattleState.失去卡牌表现枚举.瞬间);
        }
        EmHandCards.Clear();

    }

    /// <summary>
    /// Removes every card of the local plan from its cell and clears the plan; plans whose card is
    /// no longer in the hand are skipped. The opponent's plan is undone the same way only during
    /// replay.
    /// </summary>
    private void 取消之前部署()
    {
        for (int i = 0; i < GameCenter.battleSystem.本地玩家数据.本轮部署方案.Count; i++)
        {
            var item = GameCenter.battleSystem.本地玩家数据.本轮部署方案[i];
            if (!MyHandCards.ContainsKey(item.卡牌guID))
            {
                continue;
            }
            var handui = MyHandCards[item.卡牌guID];
            CellsGird[item.位置X, item.位置Y].取消部署(handui);
        }
        GameCenter.battleSystem.本地玩家数据.本轮部署方案.Clear();

        if (GameCenter.battleSystem.State.录像回放)
        {
            for (int i = 0; i < GameCenter.battleSystem.敌对玩家数据.本轮部署方案.Count; i++)
            {
                var item2 = GameCenter.battleSystem.敌对玩家数据.本轮部署方案[i];
                if (!EmHandCards.ContainsKey(item2.卡牌guID))
                {
                    continue;
                }
                var handui2 = EmHandCards[item2.卡牌guID];
                CellsGird[item2.位置X, item2.位置Y].取消部署(handui2);
            }
            GameCenter.battleSystem.敌对玩家数据.本轮部署方案.Clear();
        }
    }

    /// <summary>
    /// Drop handler for a dragged hand card. It does nothing outside the deploy phase or without a
    /// selected card. The guided battle hands a single command to its controller; otherwise a drop
    /// off the grid withdraws a deployed card or burns it in the burn zone, and a drop on a cell
    /// goes through 申请部署卡牌 after a mana check.
    /// </summary>
    internal void 拖拽部署卡牌(BattleUI_HandCard battleUI_HandCard)
    {
        if (GameCenter.battleSystem.State.当前阶段 != 游戏阶段.部署阶段
            || 当前使用卡牌 == null
            || battleUI_HandCard == null)
        {
            return;
        }

        // Guided battle: when other rows are not allowed, or after round 1, a drop on any row
        // above 0 is cancelled.
        if (Singleton<BattleGuideController>.Instance != null && Singleton<BattleGuideController>.Instance.IsBattleGuide)
        {
            if (UIGuideManagerForm.Instance != null)
            {
                if (!UIGuideManagerForm.Instance.isCanDragOther || GameCenter.battleSystem.State.回合数 > 1)
                {
                    if (当前部署悬停Y > 0)
                    {
                        使用卡牌(null);
                        return;
                    }
                }
            }

            // In the guided battle a card that is already deployed cannot be moved again.
            if (battleUI_HandCard.已部署)
            {
                使用卡牌(null);
                return;
            }

            // A drop off the grid in the guided battle only deselects.
            if (当前部署悬停X < 0 || 当前部署悬停Y < 0)
            {
                if (battleUI_HandCard.已部署)
                {
                    Singleton<BattleGuideController>.Instance.确认取消部署(new 卡牌使用方案(当前使用卡牌.Cardmod.ID, battleUI_HandCard.CARDGUID, GameCenter.battleSystem.State.回合数, 当前使用卡牌.已部署.全局X, 当前使用卡牌.已部署.全局Y, 当前使用卡牌.Cardmod.类型 == 卡牌类型.单位));

                }
                使用卡牌(null);
                return;
            }

            // An undeployed card that costs more than the remaining mana is refused silently in
            // the guided battle.
            if (battleUI_HandCard.已部署 == null)
            {
                if (battleUI_HandCard.Card.实际费用 > GameCenter.battleSystem.本地玩家数据.剩余法力)
                {
                    使用卡牌(null);
                    return;
                }
            }


            // The guide controller receives the placement instead of the local batch; X 101 marks
            // no column.
            Deploy cmd = new Deploy();
            cmd.CardId = 当前使用卡牌.Cardmod.ID;
            cmd.Guid = battleUI_HandCard.CARDGUID;
            cmd.Round = GameCenter.battleSystem.State.回合数;
            if (当前部署悬停X < 0)
            {
                cmd.X = 101;
            }
            else
            {
                cmd.X = 当前部署悬停X;
            }

            cmd.Y = 当前部署悬停Y;
            cmd.Fighter = 当前使用卡牌.Cardmod.类型 == 卡牌类型.单位
                ? FighterType.玩家单位
                : FighterType.法术或诡计;
            
            Singleton<BattleGuideController>.Instance.UasCard(cmd);

            UIGuideManagerForm.Instance.DoGuide(ConditionType.部署完成, 0);
            return;
        }

        // Drop off the grid (either hover axis negative).
        if (当前部署悬停X < 0 || 当前部署悬停Y < 0)
        {
            // A deployed card dropped off the grid is queued as a withdrawal (X 101) and undone
            // locally at once, refunding its mana.
            if (battleUI_HandCard.已部署)
            {
                Deploy cmd = new Deploy();
                cmd.CardId = 当前使用卡牌.Cardmod.ID;
                cmd.Guid = 当前使用卡牌.CARDGUID;
                cmd.Round = GameCenter.battleSystem.State.回合数;
                if (当前部署悬停X < 0)
                {
                    cmd.X = 101;
                }
                else
                {
                    cmd.X = 当前部署悬停X;
                }

                cmd.Y = 当前部署悬停Y;
                cmd.Fighter = 当前使用卡牌.Cardmod.类型 == 卡牌类型.单位
                    ? FighterType.玩家单位
                    : FighterType.法术或诡计;
                deploys.Add(cmd);
                // Units first evict whatever unit already sits in the target cell;
                // IsPositionOccupy ignores X values of 6 or more.
                if (当前使用卡牌.Cardmod.类型 == 卡牌类型.单位)
                {
                    IsPositionOccupy(cmd.X, cmd.Y);
                }

                if (当前部署悬停X < 0)
                {
                    确认取消部署(cmd.Guid);
                    GameCenter.battleSystem.msgType.Add(8);
                    GameCenter.battleSystem.State.Logdebug("拖拽部署卡牌.确认取消部署 1344   卡牌ID  ==  ",
                                                           cmd.CardId, " = 卡牌guID =", cmd.Guid, " = 卡牌名 = ", 当前使用卡牌.Cardmod.Name,
                                                           " = 卡牌类型 = ", cmd.Fighter, " = 位置 = ", cmd.X, "  +  ", cmd.Y);
                }
                else
                {
                    确认使用卡牌(cmd);
                    GameCenter.battleSystem.State.Logdebug("拖拽部署卡牌.确认使用卡牌 1348   卡牌ID  ==  ",
                                                           cmd.CardId, " = 卡牌guID =", cmd.Guid, " = 卡牌名 = ", 当前使用卡牌.Cardmod.Name,
                                                           " = 卡牌类型 = ", cmd.Fighter, " = 位置 = ", cmd.X, "  +  ", cmd.Y);
                }
            }

            // A drop onto the burn zone queues a burn entry (X 100) and burns the card locally,
            // adding 1 mana.
            if (拖入燃烧区域)
            {
                Deploy cmd1 = new Deploy();
                cmd1.CardId = 当前使用卡牌.Cardmod.ID;
                cmd1.Guid = 当前使用卡牌.CARDGUID;
                cmd1.Round = GameCenter.battleSystem.State.回合数;
                cmd1.X = 100;
                deploys.Add(cmd1);
                确认烧卡(当前使用卡牌.CARDGUID);
                GameCenter.battleSystem.State.Logdebug("确认烧卡. 1362   卡牌ID  ==  ", cmd1.CardId, " = 卡牌guID =", cmd1.Guid, " = 卡牌名 = ", 当前使用卡牌.Cardmod.Name,
                                                       " = 卡牌类型 = ", cmd1.Fighter, " = 位置 = ", cmd1.X, "  +  ", cmd1.Y);
            }
            // Each off-grid drop ends with the card deselected.
            使用卡牌(null);
        }
        else
        {
            // An undeployed card that costs more than the remaining mana flashes the label red,
            // shows a hint and is deselected.
            if (battleUI_HandCard.已部署 == null)
            {
                bool 法力不足 = battleUI_HandCard.Card.实际费用 > GameCenter.battleSystem.本地玩家数据.剩余法力;
                if (法力不足)
                {
                    ManaNum.StartCoroutine(提示MANA变更(Color.red));
                    Pop中心提示(LanguageTool.GetTextByKey("法力不足"));
                    使用卡牌(null);
                    return;
                }
            }

            // Moves that change the card's state are delegated so drag and other callers share the
            // same command logic.
            申请部署卡牌(当前使用卡牌, 当前部署悬停X, 当前部署悬停Y);
        }
    }

    /// <summary>
    /// Queues and applies a deploy request for the card. A deployed card moved to another cell gets
    /// a withdrawal followed by a placement; a deployed card sent off the grid gets only a
    /// withdrawal; an undeployed card sent to a cell gets only a placement. The card is deselected
    /// at the end in each case.
    /// </summary>
    internal void 申请部署卡牌(BattleUI_HandCard 当前使用卡牌, int 全局X, int 全局Y)
    {
        if (当前使用卡牌.已部署 && 全局X >= 0)
        {
            // Dropping a deployed card back on its own cell queues nothing.
            if (当前使用卡牌.已部署.PosX != 全局X || 当前使用卡牌.已部署.PosY != 全局Y)
            {
                Deploy cmd = new Deploy();
                cmd.CardId = 当前使用卡牌.Cardmod.ID;
                cmd.Guid = 当前使用卡牌.CARDGUID;
                cmd.Round = GameCenter.battleSystem.State.回合数;
                // The withdrawal comes first so the card's mana is refunded before the placement
                // charges it again and its old cell is freed: moving from (1, 2) to (2, 0) queues
                // {X 101, Y 2} and then {X 2, Y 0}.
                cmd.X = 101;
                cmd.Y = 当前使用卡牌.已部署.PosY;
                cmd.Fighter = 当前使用卡牌.Cardmod.类型 == 卡牌类型.单位
                    ? FighterType.玩家单位
                    : FighterType.法术或诡计;
                deploys.Add(cmd);
                确认取消部署(cmd.Guid);
                GameCenter.battleSystem.msgType.Add(8);
                GameCenter.battleSystem.State.Logdebug("确认取消部署. 1409   卡牌ID  ==  ", cmd.CardId, " = 卡牌guID =", cmd.Guid, " = 卡牌名 = ", 当前使用卡牌.Cardmod.Name,
                                                       " = 卡牌类型 = ", cmd.Fighter, " = 位置 = ", cmd.X, "  +  ", cmd.Y);
                Deploy cmd1 = new Deploy();
                cmd1.CardId = 当前使用卡牌.Cardmod.ID;
                cmd1.Guid = 当前使用卡牌.CARDGUID;
                cmd1.Round = GameCenter.battleSystem.State.回合数;
                cmd1.X = 全局X;
                cmd1.Y = 全局Y;
                cmd1.Fighter = 当前使用卡牌.Cardmod.类型 == 卡牌类型.单位
                    ? FighterType.玩家单位
                    : FighterType.法术或诡计;
                deploys.Add(cmd1);
                // A unit already in the target cell is withdrawn before the placement, queued
                // between the two entries.
                if (当前使用卡牌.Cardmod.类型 == 卡牌类型.单位)
                {
                    IsPositionOccupy(cmd1.X, cmd1.Y);
                }
                确认使用卡牌(cmd1);
                GameCenter.battleSystem.State.Logdebug("申请部署卡牌. 1420   卡牌ID  ==  ", cmd.CardId, " = 卡牌guID =", cmd.Guid, " = 卡牌名 = ", 当前使用卡牌.Cardmod.Name,
                                                       " = 卡牌类型 = ", cmd.Fighter, " = 位置 = ", 全局X, "  +  ", 全局Y);
            }
        }
        else if (当前使用卡牌.已部署 || 全局X >= 0)
        {
            // Single-entry case: negative X becomes the withdrawal code 101; otherwise it is a
            // placement at that cell.
            Deploy cmd = new Deploy();
            cmd.CardId = 当前使用卡牌.Cardmod.ID;
            cmd.Guid = 当前使用卡牌.CARDGUID;
            cmd.Round = GameCenter.battleSystem.State.回合数;
            if (全局X < 0)
            {
                cmd.X = 101;
            }
            else
            {
                cmd.X = 全局X;
            }
            cmd.Y = 全局Y;
            cmd.Fighter = 当前使用卡牌.Cardmod.类型 == 卡牌类型.单位
                ? FighterType.玩家单位
                : FighterType.法术或诡计;
            deploys.Add(cmd);
            if (当前使用卡牌.Cardmod.类型 == 卡牌类型.单位)
            {
                IsPositionOccupy(cmd.X, cmd.Y);
            }
            if (全局X < 0)
            {
                确认取消部署(cmd.Guid);
                GameCenter.battleSystem.msgType.Add(8);
                GameCenter.battleSystem.State.Logdebug("确认取消部署. 1438   卡牌ID  ==  ", cmd.CardId, " = 卡牌guID =", cmd.Guid, " = 卡牌名 = ", 当前使用卡牌.Cardmod.Name,
                                                       " = 卡牌类型 = ", cmd.Fighter, " = 位置 = ", cmd.X, "  +  ", cmd.Y);
            }
            else
            {
                确认使用卡牌(cmd);
                GameCenter.battleSystem.State.Logdebug("申请部署卡牌. 1442   卡牌ID  ==  ", cmd.CardId, " = 卡牌guID =", cmd.Guid, " = 卡牌名 = ", 当前使用卡牌.Cardmod.Name,
                                                       " = 卡牌类型 = ", cmd.Fighter, " = 位置 = ", cmd.X, "  +  ", cmd.Y);
            }
        }
        // Deselecting resets the burn zone, threat display and card highlights whatever path ran.
        使用卡牌(null);
    }

    /// <summary>
    /// When a unit already occupies the cell, queues a withdrawal (X 101) for that unit and undoes
    /// it locally, refunding its mana. Placement commands for withdrawal and burn use X of 100 or
    /// more, which the x &lt; 6 check passes over.
    /// </summary>
    private void IsPositionOccupy(int x,int y)
    {
        if (x < 6 && CellsGird[x, y].已部署单位HandCard != null)
        {
            Deploy cmd = new Deploy();
            cmd.CardId = CellsGird[x, y].已部署单位HandCard.Cardmod.ID;
            cmd.Guid = CellsGird[x, y].已部署单位HandCard.CARDGUID;
            cmd.Round = GameCenter.battleSystem.State.回合数;
            cmd.X = 101;
            // The withdrawal uses the hover row and the selected card's type, not the occupant's
            // own values.
            cmd.Y = 当前部署悬停Y;
            cmd.Fighter = 当前使用卡牌.Cardmod.类型 == 卡牌类型.单位
                ? FighterType.玩家单位
                : FighterType.法术或诡计;
            deploys.Add(cmd);
            GameCenter.battleSystem.State.Logdebug("被替换取消部署. 1618   卡牌ID  ==  ", cmd.CardId, " = 卡牌guID =", cmd.Guid, " = 卡牌名 = ", CellsGird[x, y].已部署单位HandCard.Cardmod.Name,
                                                   " = 卡牌类型 = ", cmd.Fighter, " = 位置 = ", cmd.X, "  +  ", cmd.Y);
            确认取消部署(CellsGird[x, y].已部署单位HandCard.CARDGUID);
        }
    }

    /// <summary>
    /// Hover tracking for grid cells. Leaving the hovered cell clears the hover and the threat
    /// display; entering a new cell records it, previews the selected card there and shows its
    /// threat area. Re-entering the same cell does nothing.
    /// </summary>
    internal void 切换部署悬停(int x, int y, bool 进入)
    {
        // A leave event for a different cell keeps the current hover, since cells may report enter
        // and leave out of order.
        if (!进入)
        {
            if (当前部署悬停X == x && 当前部署悬停Y == y)
            {
                当前部署悬停X = -1;
                当前部署悬停Y = -1;
                清除威胁范围显示();

                if (当前使用卡牌 != null)
                {
                    当前使用卡牌.切换悬停格子状态(false);
                }

            }


            // 辅助 cards lose their preview on the left cell even when it is not the current hover.
            if (当前使用卡牌 != null && 当前使用卡牌.Cardmod.类型 == 卡牌类型.辅助)
            {
                CellsGird[x, y].取消部署(当前使用卡牌);

            }
            return;
        }
        if (当前部署悬停X == x && 当前部署悬停Y == y)
        {
            return;
        }
        当前部署悬停X = x;
        当前部署悬停Y = y;


        if (当前使用卡牌 == null)
        {
            return;
        }
        当前使用卡牌.切换悬停格子状态(true);

        // Units switch the cell's deployed-unit display; other types get a preview card UI on the
        // cell.
        if (当前使用卡牌.Cardmod.类型 == 卡牌类型.单位)
        {
            CellsGird[x, y].切换显示已部署单位();
        }
        else
        {
            CellsGird[x, y].生成部署卡牌UI(当前使用卡牌);
        }
        // Threat area is computed for the local player as owner.
        显示卡牌威胁区域(x, y, 当前使用卡牌.Cardmod, GameCenter.battleSystem.本机玩家编号);
    }

    /// <summary>
    /// Asks every non-null cell to clear its threat highlight.
    /// </summary>
    internal void 清除威胁范围显示()
    {
        BattleCell[,] xYs = this.CellsGird;
        int length = xYs.GetLength(0);
        int length2 = xYs.GetLength(1);
        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < length2; j++)
            {
                BattleCell xY = xYs[i, j];
                if (xY != null)
                {
                    xY.清除威胁范围显示();
                }
            }
        }
    }

    /// <summary>
    /// Asks every cell to highlight itself against a card played at (X, Y) by the given player; a
    /// null card shows nothing.
    /// </summary>
    internal void 显示卡牌威胁区域(int X, int Y, dCard cardmod, int 卡牌所属玩家index)
    {
        if (cardmod == null)
        {
            return;
        }
        BattleCell[,] xYs = this.CellsGird;
        int length = xYs.GetLength(0);
        int length2 = xYs.GetLength(1);
        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < length2; j++)
            {
                BattleCell xY = xYs[i, j];
                xY.显示威胁范围(X, Y, cardmod, 卡牌所属玩家index);
            }
        }
    }


    /// <summary>
    /// Central selection setter; null deselects. It resets the burn zone and flag, shows the burn
    /// zone only while a card is selected, lowers every other hand card and raises the chosen one,
    /// and tells both fist panels which areas the card may use.
    /// </summary>
    internal void 使用卡牌(BattleUI_HandCard battleUI_HandCard)
    {
        烧卡提示.SetBool("In", false);
        // The burn zone is offered only while a card is being used.
        BurnZone.SetActive(battleUI_HandCard != null);
        拖入燃烧区域 = false;


        当前使用卡牌 = battleUI_HandCard;
        清除威胁范围显示();
        // Only local hand cards are touched; opponent cards are never selected.
        foreach (var curhandcard in MyHandCards.Values)
        {
            if (curhandcard != battleUI_HandCard)
            {
                curhandcard.取消使用();
            }
            else
            {
                curhandcard.突出卡牌();
            }
        }
        // A card already on a cell marks that cell as being redeployed while it is picked up.
        if (当前使用卡牌 != null && 当前使用卡牌.已部署 != null)
        {
            当前使用卡牌.已部署.重部署该格单位中 = true;
        }

        P1Arm.显示卡牌可用区域(当前使用卡牌);
        P2Arm.显示卡牌可用区域(当前使用卡牌);
    }

    /// <summary>
    /// Appends the opponent's plans and charges each card's cost against the opponent's mana; each
    /// GUID must be in the opponent's CardInHand. A null list is ignored.
    /// </summary>
    internal void 发现对方部署(List<卡牌使用方案> list)
    {
        if (list == null)
        {
            return;
        }


        for (int i = 0; i < list.Count; i++)
        {
            GameCenter.battleSystem.敌对玩家数据.本轮部署方案.Add(list[i]);
            GameCenter.battleSystem.敌对玩家数据.剩余法力 -= GameCenter.battleSystem.敌对玩家数据.CardInHand[list[i].卡牌guID].实际费用;
        }
    }


    /// <summary>
    /// Closes deployment: deselects, clears both sides' effect descriptions, hides the cloud layer,
    /// announces the end, moves to 对垒开始阶段 with the phase clock at 0 and hides the timer and
    /// end-turn button.
    /// </summary>
    public void 部署阶段结束()
    {
        使用卡牌(null);

        foreach (Transform obj in 我方触发效果说明区域)
        {
            Destroy(obj.gameObject);
        }

        foreach (Transform obj in 敌方触发效果说明区域)
        {
            Destroy(obj.gameObject);
        }

        // The cloud animator's HIDE flag is set at each deploy end.
        云层控制.SetBool("HIDE", true);


        Pop公告(LanguageTool.GetTextByKey("双方部署结束"));

        GameCenter.battleSystem.State.当前阶段 = 游戏阶段.对垒开始阶段;
        GameCenter.battleSystem.State.阶段经过时间 = 0;
        Timer.gameObject.SetActive(false);
        EndTurnButton.gameObject.SetActive(false);

    }

    public void 部署阶段15秒倒计时开始(float time)
    {
        GameCenter.battleSystem.State.部署剩余时间 = time;
        // Announces the time left once, when it first falls to 15.1 s or less; the seconds are
        // truncated, so 15.05 shows 15 and 14.9 shows 14.
        if (GameCenter.battleSystem.State.部署剩余时间 <= 15.1f && !倒计时提示)
        {
            Pop公告(string.Format(LanguageTool.GetTextByKey("部署时间还剩{0}秒"), (int)time));
            倒计时提示 = true;
        }
    }

    /// <summary>
    /// Moves the deploy slider to the remaining time.
    /// </summary>
    internal void 部署剩余时间(float time)
    {
        Timer.value = time;
    }

    /// <summary>
    /// Applies one placement: pushes 4 onto msgType, charges the card's cost to its side, appends
    /// the plan (marking it a unit when Fighter is 玩家单位), shows the card on the cell, links card
    /// and cell, and rechecks the ready hint. Both the local batch path and replays use it.
    /// </summary>
    internal void 确认使用卡牌(Deploy 卡牌使用方案, bool 对手使用 = false)
    {
        GameCenter.battleSystem.msgType.Add(4);
        // The GUID must exist in that side's dictionary, and X and Y must be grid indices, not the
        // 100 or 101 codes.
        BattleUI_HandCard cur = 对手使用 ? EmHandCards[卡牌使用方案.Guid] : MyHandCards[卡牌使用方案.Guid];

        dCard cardmod = cur.Cardmod;
        if (对手使用)
        {
            GameCenter.battleSystem.敌对玩家数据.剩余法力 -= cur.Card.实际费用;
            GameCenter.battleSystem.敌对玩家数据.本轮部署方案.Add(new 卡牌使用方案(cardmod.ID, 卡牌使用方案.Guid,
                卡牌使用方案.Round, 卡牌使用方案.X,
                卡牌使用方案.Y, 卡牌使用方案.Fighter == FighterType.玩家单位));
        }
        else
        {
            GameCenter.battleSystem.本地玩家数据.剩余法力 -= cur.Card.实际费用;
            GameCenter.battleSystem.本地玩家数据.本轮部署方案.Add(new 卡牌使用方案(cardmod.ID, 卡牌使用方案.Guid,
                卡牌使用方案.Round, 卡牌使用方案.X,
                卡牌使用方案.Y, 卡牌使用方案.Fighter == FighterType.玩家单位));
        }
        CellsGird[卡牌使用方案.X, 卡牌使用方案.Y].生成部署卡牌UI(cur);
        cur.已部署 = CellsGird[卡牌使用方案.X, 卡牌使用方案.Y];

        // After spending mana the ready hint may now apply, since no card may be affordable any
        // more.
        判断是否提示Ready按钮();
    }

    /// <summary>
    /// Reverses a placement: unlinks the card, finds its plan to learn the cell, removes every plan
    /// with that GUID, refunds the cost and clears the cell. The GUID must have a plan on that
    /// side.
    /// </summary>
    internal void 确认取消部署(int Guid, bool 对手使用 = false)
    {
        BattleUI_HandCard curHandcard = 对手使用 ? EmHandCards[Guid] : MyHandCards[Guid];
        curHandcard.已部署 = null;


        int posX;
        int posY;
        if (对手使用)
        {
            // The position is read before RemoveAll, since removal drops the plan that holds it.
            卡牌使用方案 cmd = GameCenter.battleSystem.敌对玩家数据.本轮部署方案.Find(x => x.卡牌guID == Guid);
            posX = cmd.位置X;
            posY = cmd.位置Y;
            GameCenter.battleSystem.敌对玩家数据.本轮部署方案.RemoveAll(x => x.卡牌guID == Guid);
            // Refund mirrors the charge in 确认使用卡牌, so cancelling and placing again nets to zero.
            GameCenter.battleSystem.敌对玩家数据.剩余法力 += curHandcard.Card.实际费用;
        }
        else
        {
            卡牌使用方案 cmd = GameCenter.battleSystem.本地玩家数据.本轮部署方案.Find(x => x.卡牌guID == Guid);
            posX = cmd.位置X;
            posY = cmd.位置Y;
            GameCenter.battleSystem.本地玩家数据.本轮部署方案.RemoveAll(x => x.卡牌guID == Guid);
            GameCenter.battleSystem.本地玩家数据.剩余法力 += curHandcard.Card.实际费用;
        }
        CellsGird[posX, posY].取消部署(curHandcard);

        判断是否提示Ready按钮();
    }

    /// <summary>
    /// Per-round mana display, skipped in replay. For the local player the cap-increase cue plays
    /// when the new value exceeds the previous cap, then the cap is stored, the label flashes green
    /// and the regen cue plays.
    /// </summary>
    internal void 每轮法力回复表现(int pindex, int mana)
    {
        if(GameCenter.battleSystem.State.录像回放)
        {
            return;
        }

        if (pindex == GameCenter.battleSystem.本机玩家编号)
        {
            if (本轮最大法力 < mana)
            {
                法力上限增加提示.SetTrigger("IN");
            }

            本轮最大法力 = mana;
            ManaNum.StartCoroutine(提示MANA变更(Color.green));
            法力回复提示.SetTrigger("IN");
        }
        // Zeroing the last-seen values makes the next Update see a difference and refresh both
        // labels, unless both sides actually have 0.
        oldmana[0] = 0;
        oldmana[1] = 0;
    }

    /// <summary>
    /// Flashes the mana label: it jumps to 2.5× size in the given color, shrinks back to normal
    /// size over 0.2 s, then returns to white.
    /// </summary>
    IEnumerator 提示MANA变更(Color co)
    {
        ManaNum.transform.localScale = Vector3.one * 2.5f;
        yield return 0;
        float a = 0.2f;
        ManaNum.color = co;
        while (a > 0)
        {
            a -= Time.deltaTime;

            // a runs from 0.2 to 0, so a × 5 runs from 1 to 0 and the scale eases from 2.5 down to
            // 1.
            ManaNum.transform.localScale = Vector3.one * Mathf.Lerp(1, 2.5f, a * 5);
            yield return 0;
        }
        ManaNum.color = Color.white;
        ManaNum.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Last mana values seen by Update for players 0 and 1; a change triggers a label refresh.
    /// </summary>
    public int[] oldmana = new int[2];

    /// <summary>
    /// Local label: below the cap it shows remaining/cap, above the cap the remaining value in
    /// green over the cap, and at the cap the value alone in a larger font. For example 3 of 5
    /// gives "3/5" at size 70, 6 of 5 a green 6 over 5 at size 70, and 5 of 5 gives "5" at size
    /// 110.
    /// </summary>
    public void 更新法力UI(bool 双方更新 = false)
    {
        if (GameCenter.battleSystem.本地玩家数据.剩余法力 < 本轮最大法力)
        {
            ManaNum.text = string.Format("{0}/{1}", GameCenter.battleSystem.本地玩家数据.剩余法力, 本轮最大法力);
        }
        else if (GameCenter.battleSystem.本地玩家数据.剩余法力 > 本轮最大法力)
        {
            ManaNum.text = string.Format("<color=#00ff00ff>{0}</color>/{1}", GameCenter.battleSystem.本地玩家数据.剩余法力, 本轮最大法力);
        }
        else
        {
            ManaNum.text = string.Format("{0}", GameCenter.battleSystem.本地玩家数据.剩余法力);
        }
        ManaNum.fontSize = GameCenter.battleSystem.本地玩家数据.剩余法力 == 本轮最大法力 ? 110 : 70;
        // The opponent label uses the same three cases against its own round mana, but only when
        // asked.
        if (双方更新)
        {
            if (GameCenter.battleSystem.敌对玩家数据.剩余法力 < GameCenter.battleSystem.敌对玩家数据.本轮法力)
            {
                EnManaNum.text = string.Format("{0}/{1}", GameCenter.battleSystem.敌对玩家数据.剩余法力, GameCenter.battleSystem.敌对玩家数据.本轮法力);
            }
            else if (GameCenter.battleSystem.敌对玩家数据.剩余法力 > GameCenter.battleSystem.敌对玩家数据.本轮法力)
            {
                EnManaNum.text = string.Format("<color=#00ff00ff>{0}</color>/{1}", GameCenter.battleSystem.敌对玩家数据.剩余法力, GameCenter.battleSystem.敌对玩家数据.本轮法力);
            }
            else
            {
                EnManaNum.text = string.Format("{0}", GameCenter.battleSystem.敌对玩家数据.剩余法力);
            }
        }

    }

    /// <summary>
    /// Stores the round number the server reported.
    /// </summary>
    internal void 新回合开始(int protoMsg)
    {
        服务器当前回合 = protoMsg;


    }
    #endregion

    #region 玩家基础信息

    /// <summary>
    /// Fills the battle header when the init event fires: music, background, names, heads, flags,
    /// ranks and race icons, then fist panels, end-turn handlers and the chat panel. It also
    /// decides whether the battle counts as PVP for the swap and chat features.
    /// </summary>
    private void 初始化玩家信息()
    {
        if (!Singleton<BattleGuideController>.Instance.IsBattleGuide)
        {
            AudioPlayer.PlayMusic("真理之拳_战斗_完整版5", true);
            // PVE battles take their background from the map table entry; other battles pick
            // camp_1 to camp_8, since Next(1, 9) excludes 9.
            if (GameMainSystem.战斗前页面 == 战斗前页面类型.PVE)
            {
                T_battleBean bean = SrcFactory.t_battleContainer.GetBean(WarMap.Instance.m_mapID);
                if (bean != null)
                {
                    backgroundImage.sprite = CustomResources.GetSpriteByName("UI/Textures/" + bean.Picture);
                }
            }
            else
            {
                System.Random ran = new System.Random();
                int battleIndex = ran.Next(1, 9);
                backgroundImage.sprite = CustomResources.GetSpriteByName("UI/Textures/camp_" + battleIndex);
            }
        }
        else
        {
            AudioPlayer.PlayMusic("真理之拳_战斗_完整版5", true);
            backgroundImage.sprite = CustomResources.GetSpriteByName("UI/Textures/camp_8");
        }

        backgroundImage.GetComponent<BattleBGSC>().Strength();

        P1Name.text = GameCenter.battleSystem.本地玩家数据.名称;
        P2Name.text = GameCenter.battleSystem.敌对玩家数据.名称;

        // A head ID that is not in the table falls back to entry 1.
        T_headBean headBean = SrcFactory.t_headContainer.GetBean(GameCenter.battleSystem.本地玩家数据.头像);
        if (headBean == null)
        {
            headBean = SrcFactory.t_headContainer.GetBean(1);
        }
        playerHead.sprite = CustomResources.GetSpriteByName("UI/Head/" + (headBean.CardId));

        // An opponent head of 0 or below is replaced by a random table entry, guarded for an empty
        // table.
        if(GameCenter.battleSystem.敌对玩家数据.头像 > 0)
        {
            headBean = SrcFactory.t_headContainer.GetBean(GameCenter.battleSystem.敌对玩家数据.头像);
            if (headBean == null)
            {
                headBean = SrcFactory.t_headContainer.GetBean(1);
            }
            opponentHead.sprite = CustomResources.GetSpriteByName("UI/Head/" + headBean.CardId);
        }
        else if (GameCenter.battleSystem.敌对玩家数据.头像 <= 0)
        {
            Random ran = new Random();
            int headIndex = 0;
            headIndex = ran.Next(SrcFactory.t_headContainer.GetList.Count);
            if (SrcFactory.t_headContainer.GetList.Count > 0)
            {
                headBean = SrcFactory.t_headContainer.GetList[headIndex];
                SetOpponentHead(headBean.CardId);
            }
        }

        #region 换牌相关处理

        // PVE battles and the guided battle count as non-PVP; everything else counts as PVP.
        if (GameCenter.battleSystem.fightType == FightType.PVE战役 ||
            GameCenter.battleSystem.fightType == FightType.PVE星海 || Singleton<BattleGuideController>.Instance != null && Singleton<BattleGuideController>.Instance.IsBattleGuide)
        {
            m_isPVP = false;
        }
        else
        {
            m_isPVP = true;
        }

        // Flags, ranks and races are shown only when both players have a flag index of 0 or more;
        // otherwise the opponent name is used as a language key.
        if (GameCenter.battleSystem.本地玩家数据.国旗 >= 0 && GameCenter.battleSystem.敌对玩家数据.国旗 >= 0)
        {
            int num = 0;
            int num2 = 0;
            num = GameCenter.battleSystem.本地玩家数据.国旗;
            // An AI opponent gets a random flag from 1 to Length − 2, since Next excludes the
            // upper bound.
            if (GameCenter.battleSystem.敌对玩家数据.是AI)
            {
                Random random = new Random();
                num2 = random.Next(1, GameMain.Instance.国旗资源表.Length - 1);
            }
            else
            {
                num2 = GameCenter.battleSystem.敌对玩家数据.国旗;

            }
            // An index past the end of the flag table falls back to 0.
            num = ((num < GameMain.Instance.国旗资源表.Length) ? num : 0);
            num2 = ((num2 < GameMain.Instance.国旗资源表.Length) ? num2 : 0);
            P1国旗.sprite = GameMain.Instance.国旗资源表[num];
            P2国旗.sprite = GameMain.Instance.国旗资源表[num2];

            foreach (GameObject obj in PVEHides)
            { obj.SetActive(true); }

            //双方都是玩家时候显示双方的信息
            if (GameCenter.battleSystem.本地玩家数据.段位 < 0)
            {
                // A negative local rank hides both rank displays.
                P1RANK.text = string.Empty;
                P2RANK.text = string.Empty;
                P1段位.gameObject.SetActive(false);
                P2段位.gameObject.SetActive(false);
            }
            else if (GameCenter.battleSystem.fightType == FightType.PVP积分赛)
            {
                // Rank badges are shown only in PVP积分赛 battles.
                SetRankSign(GameCenter.battleSystem.本地玩家数据.段位, GameCenter.battleSystem.敌对玩家数据.段位);
            }
            else
            {
                P1RANK.text = string.Empty;
                P2RANK.text = string.Empty;
                P1段位.gameObject.SetActive(false);
                P2段位.gameObject.SetActive(false);
            }


            // Race icons are loaded by the enum's integer value; 无 and none hide the icon.
            if (GameCenter.battleSystem.本地玩家数据.套牌种族1 != 种族枚举.无 && GameCenter.battleSystem.本地玩家数据.套牌种族1 != 种族枚举.none)
            {
                P1种族1.sprite =
                    CustomResources.GetSpriteByName("UI/Common/btn_race_img" + ((int) GameCenter.battleSystem.本地玩家数据.套牌种族1) + "_L");
            }
            else
            {
                P1种族1.gameObject.SetActive(false);
            }

            if (GameCenter.battleSystem.本地玩家数据.套牌种族2 != 种族枚举.无 && GameCenter.battleSystem.本地玩家数据.套牌种族2 != 种族枚举.none)
            {
                P1种族2.sprite =
                    CustomResources.GetSpriteByName("UI/Common/btn_race_img" + ((int) GameCenter.battleSystem.本地玩家数据.套牌种族2) + "_L");
            }
            else
            {
                P1种族2.gameObject.SetActive(false);
            }

            if (GameCenter.battleSystem.敌对玩家数据.套牌种族1 != 种族枚举.无 && GameCenter.battleSystem.敌对玩家数据.套牌种族1 != 种族枚举.none)
            {
                P2种族1.sprite =
                    CustomResources.GetSpriteByName("UI/Common/btn_race_img" + ((int)GameCenter.battleSystem.敌对玩家数据.套牌种族1) + "_L");
            }
            else
            {
                P2种族1.gameObject.SetActive(false);
            }

            if (GameCenter.battleSystem.敌对玩家数据.套牌种族2 != 种族枚举.无 && GameCenter.battleSystem.敌对玩家数据.套牌种族2 != 种族枚举.none)
            {
                P2种族2.sprite =
                    CustomResources.GetSpriteByName("UI/Common/btn_race_img" + ((int)GameCenter.battleSystem.敌对玩家数据.套牌种族2) + "_L");
            }
            else
            {
                P2种族2.gameObject.SetActive(false);
            }
        }
        else
        {
            P2Name.text = LanguageTool.GetTextByKey(GameCenter.battleSystem.敌对玩家数据.名称);
        }
        #endregion


        // The local fist animator is marked as own side and not colliding.
        ArmAnimator[0].SetBool("我方", true);
        ArmAnimator[0].SetBool("撞击中", false);
        P1Arm.初始化(GameCenter.battleSystem.本机玩家编号);
        P2Arm.初始化(1 - GameCenter.battleSystem.本机玩家编号);
        // Both end-turn buttons share ClickEndTrunBu.
        EndTurnButton.onClick.AddListener(ClickEndTrunBu);
        EndTurnButton1.onClick.AddListener(ClickEndTrunBu);
        Timer.gameObject.SetActive(false);
        // Chat is offered only in PVP battles.
        m_chatPanel.SetActive(m_isPVP);
    }


    /// <summary>
    /// Sets the opponent's head sprite from a head ID.
    /// </summary>
    public void SetOpponentHead(string headID)
    {
        opponentHead.sprite = CustomResources.GetSpriteByName("UI/Head/" + headID);
    }

    /// <summary>
    /// Shows rank numbers and frames for both players; an AI opponent copies the local player's
    /// rank and frame.
    /// </summary>
    private void SetRankSign(int rankScore1, int rankScore2)
    {
        P1段位.gameObject.SetActive(true);
        P2段位.gameObject.SetActive(true);
        int score = rankScore1;
        Sprite frame = UITool.获取段位框(score);
        P1RANK.text = Player.获取段位数字(score) + "";
        P1段位.sprite = frame;

        if (GameCenter.battleSystem.敌对玩家数据.是AI)
        {
            P2RANK.text = P1RANK.text;
            P2段位.sprite = frame;
        }
        else
        {
            score = rankScore2;
            frame = UITool.获取段位框(score);
            P2RANK.text = Player.获取段位数字(score) + "";
            P2段位.sprite = frame;
        }
    }

    /// <summary>
    /// Fills the header for a replay like 初始化玩家信息, but shows ranks whenever the local rank is not
    /// negative, marks both fists as own side with fixed indices 0 and 1, moves live controls
    /// off-screen, enters replay mode at round 0 and starts playback.
    /// </summary>
    internal void 初始化录像信息()
    {
        P1Name.text = GameCenter.battleSystem.本地玩家数据.名称;
        P2Name.text = GameCenter.battleSystem.敌对玩家数据.名称;

        T_headBean headBean = SrcFactory.t_headContainer.GetBean(GameCenter.battleSystem.本地玩家数据.头像);
        if (headBean == null)
        {
            headBean = SrcFactory.t_headContainer.GetBean(1);
        }

        playerHead.sprite = CustomResources.GetSpriteByName("UI/Head/" + (headBean.CardId));

        if (GameCenter.battleSystem.敌对玩家数据.头像 > 0)
        {
            headBean = SrcFactory.t_headContainer.GetBean(GameCenter.battleSystem.敌对玩家数据.头像);
            if (headBean == null)
            {
                headBean = SrcFactory.t_headContainer.GetBean(1);
            }
            opponentHead.sprite = CustomResources.GetSpriteByName("UI/Head/" + (headBean.CardId));
        }
        else if (GameCenter.battleSystem.敌对玩家数据.头像 <= 0)
        {
            System.Random ran = new System.Random();
            int headIndex = 0;
            headIndex = ran.Next(SrcFactory.t_headContainer.GetList.Count);
            if (SrcFactory.t_headContainer.GetList.Count > 0)
            {
                headBean = SrcFactory.t_headContainer.GetList[headIndex];
                SetOpponentHead(headBean.CardId);
            }
        }

        if (GameCenter.battleSystem.本地玩家数据.国旗 >= 0 && GameCenter.battleSystem.敌对玩家数据.国旗 >= 0)
        {
            int num = 0;
            int num2 = 0;
            num = GameCenter.battleSystem.本地玩家数据.国旗;
            if (GameCenter.battleSystem.敌对玩家数据.是AI)
            {
                Random random = new Random();
                num2 = random.Next(1, GameMain.Instance.国旗资源表.Length - 1);
            }
            else
            {
                num2 = GameCenter.battleSystem.敌对玩家数据.国旗;

            }
            num = ((num < GameMain.Instance.国旗资源表.Length) ? num : 0);
            num2 = ((num2 < GameMain.Instance.国旗资源表.Length) ? num2 : 0);
            P1国旗.sprite = GameMain.Instance.国旗资源表[num];
            P2国旗.sprite = GameMain.Instance.国旗资源表[num2];

            foreach (GameObject obj in PVEHides)
            { obj.SetActive(true); }

            //双方都是玩家时候显示双方的信息
            if (GameCenter.battleSystem.本地玩家数据.段位 < 0)
            {
                P1RANK.text = string.Empty;
                P2RANK.text = string.Empty;
                P1段位.gameObject.SetActive(false);
                P2段位.gameObject.SetActive(false);
            }
            else
            {
                SetRankSign(GameCenter.battleSystem.本地玩家数据.段位, GameCenter.battleSystem.敌对玩家数据.段位);
            }
            if (GameCenter.battleSystem.本地玩家数据.套牌种族1 != 种族枚举.无 && GameCenter.battleSystem.本地玩家数据.套牌种族1 != 种族枚举.none)
            {
                P1种族1.sprite =
                    CustomResources.GetSpriteByName("UI/Common/btn_race_img" + ((int)GameCenter.battleSystem.本地玩家数据.套牌种族1) + "_L");
            }
            else
            {
                P1种族1.gameObject.SetActive(false);
            }

            if (GameCenter.battleSystem.本地玩家数据.套牌种族2 != 种族枚举.无 && GameCenter.battleSystem.本地玩家数据.套牌种族2 != 种族枚举.none)
            {
                P1种族2.sprite =
                    CustomResources.GetSpriteByName("UI/Common/btn_race_img" + ((int)GameCenter.battleSystem.本地玩家数据.套牌种族2) + "_L");
            }
            else
            {
                P1种族2.gameObject.SetActive(false);
            }

            if (GameCenter.battleSystem.敌对玩家数据.套牌种族1 != 种族枚举.无 && GameCenter.battleSystem.敌对玩家数据.套牌种族1 != 种族枚举.none)
            {
                P2种族1.sprite =
                    CustomResources.GetSpriteByName("UI/Common/btn_race_img" + ((int)GameCenter.battleSystem.敌对玩家数据.套牌种族1) + "_L");
            }
            else
            {
                P2种族1.gameObject.SetActive(false);
            }

            if (GameCenter.battleSystem.敌对玩家数据.套牌种族2 != 种族枚举.无 && GameCenter.battleSystem.敌对玩家数据.套牌种族2 != 种族枚举.none)
            {
                P2种族2.sprite =
                    CustomResources.GetSpriteByName("UI/Common/btn_race_img" + ((int)GameCenter.battleSystem.敌对玩家数据.套牌种族2) + "_L");
            }
            else
            {
                P2种族2.gameObject.SetActive(false);
            }
        }
        else
        {
            P2Name.text = LanguageTool.GetTextByKey(GameCenter.battleSystem.敌对玩家数据.名称);
        }
        ArmAnimator[0].SetBool("我方", true);
        ArmAnimator[1].SetBool("我方", true);
        P1Arm.初始化(0);
        P2Arm.初始化(1);

        // Controls are moved far off-screen rather than deactivated.
        EndTurnButton.transform.localPosition = Vector3.one * 999999;
        Timer.transform.localPosition = Vector3.one * 999999;
        SurButton.gameObject.SetActive(false);

        // Replay mode changes how cards, mana and burns are applied in the methods above.
        GameCenter.battleSystem.State.录像回放 = true;
        GameCenter.battleSystem.State.IsVictoryOrDefeat = false;
        GameCenter.battleSystem.State.回合经过时间 = 0;
        // Replay starts from the first recorded round's deploy state.
        GameCenter.battleSystem.InitDeployInfo(GameCenter.battleVideoSystem.BattleVideoInfo.RoundInfos[0]);
        烧卡提示.gameObject.SetActive(false);
        RepZone.SetActive(true);
        replaytime.gameObject.SetActive(true);
        StartCoroutine(LoadingOver());
        repmana[0].transform.parent.gameObject.SetActive(true);
        repmana[1].transform.parent.gameObject.SetActive(true);
        EnManaNum.transform.parent.parent.gameObject.SetActive(false);
        // Playback starts unpaused.
        RepPlay();
    }

    #endregion



    /// <summary>
    /// Announcement banner at the announcement position.
    /// </summary>
    public void Pop公告(string msg)
    {
        StartCoroutine(popBanner(msg));
    }

    /// <summary>
    /// After 0.1 s it plays a sound and spawns the banner with the message.
    /// </summary>
    IEnumerator popBanner(string msg)
    {
        yield return new WaitForSeconds(0.1f);
        AudioPlayer.PlayUI("RoundBegin");
        GameObject go = Instantiate(公告prefab);
        go.GetComponent<PopItem>().linktext.text = msg;
        go.transform.SetParent(公告位置.parent);
        go.transform.localPosition = 公告位置.transform.localPosition;
        go.transform.localScale = 公告位置.transform.localScale;

    }

    /// <summary>
    /// Queues a center hint and adds 0.6 s to the shared delay. When the delay is 0, three calls in
    /// the same frame show at 0, 0.6 and 1.2 seconds, because each coroutine reads the delay before
    /// the call adds to it.
    /// </summary>
    public void Pop中心提示(string msg)
    {
        StartCoroutine(中心提示(msg));
        提示间隔 += 0.6f;//因为调用中心提示都有多行，为了方便修改间隔时间，不再外部提高间隔倍率，在这里统一设置
    }

    /// <summary>
    /// The message is passed through LanguageTool, so callers may pass either a key or text already
    /// looked up.
    /// </summary>
    IEnumerator 中心提示(string msg)
    {
        if (提示间隔 > 0)
        {
            yield return new WaitForSeconds(提示间隔);
        }

        GameObject go = Instantiate(中心提示prefab);
        go.GetComponent<Text>().text = LanguageTool.GetTextByKey(msg);
        go.transform.SetParent(中心提示位置.parent);
        go.transform.localPosition = 中心提示位置.transform.localPosition;
        go.transform.localScale = 中心提示位置.transform.localScale;
    }



    /// <summary>
    /// Round-start handler: clears the waiting flag, closes any open swap UI and brings the hand
    /// back, announces the round, rechecks the ready hint, enters the deploy phase and resets the
    /// mana animation.
    /// </summary>
    void 回合开始阶段处理()
    {
        isWatitng = false;
        if (m_enemyChangeCarding.transform.parent.gameObject.activeSelf)
        {
            m_enemyChangeCarding.transform.parent.gameObject.SetActive(false);
        }

        if (m_ChangeCardPanel.activeSelf)
        {
            m_ChangeCardPanel.SetActive(false);
            HandCardsZone.localPosition = new Vector3(0, 0, 0);
        }

        // Normal announcement while the round is below max − 3: with a maximum of 20, round 16 is
        // normal, round 17 announces the last 3 rounds.
        if (GameCenter.battleSystem.State.回合数 < GameCenter.battleSystem.State.最大回合数 - 3)
        {
            Pop公告(string.Format(LanguageTool.GetTextByKey("第{0}回合开始"), GameCenter.battleSystem.State.回合数));
            最终回合提示.gameObject.SetActive(false);
        }
        else
        {
            // The same remaining-rounds text goes to the banner and to the persistent final-round
            // label.
            Pop公告(string.Format(LanguageTool.GetTextByKey("最后{0}回合"), GameCenter.battleSystem.State.最大回合数 - GameCenter.battleSystem.State.回合数));
            最终回合提示.text = string.Format(LanguageTool.GetTextByKey("最后{0}回合"), GameCenter.battleSystem.State.最大回合数 - GameCenter.battleSystem.State.回合数);
            最终回合提示.gameObject.SetActive(true);
        }

        // The ready hint is evaluated before the phase changes to deployment.
        判断是否提示Ready按钮();

        GameCenter.battleSystem.State.当前阶段 = 游戏阶段.部署阶段;
        ManaAnim.AnimationState.SetAnimation(0, "idle", true);


        if (UIGuideManagerForm.Instance != null && UIGuideManagerForm.Instance.isGuide)
        {
            UIGuideManagerForm.Instance.BurnCardGuide(Player.GetPVEChallengeCount(0), GameCenter.battleSystem.State.回合数);
        }
    }

    /// <summary>
    /// Burn tutorial trigger for players with 0 to 19 PVE battles who have not seen it. It fires
    /// when no hand card is affordable and at least one costs exactly 1 more than the remaining
    /// mana, the case a burn would solve, and then marks the tutorial as seen and sets a 0.5 s
    /// click delay.
    /// </summary>
    private void 烧卡教学()
    {
        if (Player.PlayerData.PVE_TotalNum > -1 && Player.PlayerData.PVE_TotalNum < 20 && PlayerPrefs.GetInt((ClientSetting.Account + "TuBurnCard")) == 0)
        {
            bool flag = false;
            // Any affordable card cancels the tutorial at once: with mana 2 and costs [4, 3] it
            // fires, with costs [3, 2] it does not.
            foreach (手牌 each in GameCenter.battleSystem.本地玩家数据.CardInHand.Values)
            {
                if (each.实际费用 <= GameCenter.battleSystem.本地玩家数据.剩余法力)
                {
                    flag = false;
                    break;
                }
                if (each.实际费用 == GameCenter.battleSystem.本地玩家数据.剩余法力 + 1)
                {
                    flag = true;
                }
            }

            if (flag)
            {
                PlayerPrefs.SetInt((ClientSetting.Account + "TuBurnCard"), 1);
                教学点击延迟 = 0.5f;
            }
        }
    }

    /// <summary>
    /// The ready hint is shown when no card in the local hand is affordable, including when the
    /// hand is empty.
    /// </summary>
    public void 判断是否提示Ready按钮()
    {
        bool has = false;
        foreach (var item in GameCenter.battleSystem.本地玩家数据.CardInHand.Values)
        {
            if (item.实际费用 <= GameCenter.battleSystem.本地玩家数据.剩余法力)
            {
                has = true;
            }
        }

        Ready提示.SetActive(!has);
    }

    /// <summary>
    /// Starts the collision state on both fist animators.
    /// </summary>
    internal void 拳头相撞动画开始()
    {
        ArmAnimator[0].SetBool("撞击中", true);
        ArmAnimator[1].SetBool("撞击中", true);
    }

    /// <summary>
    /// Shows the damage on the local fist panel when the index is the local player, else on the
    /// opponent's.
    /// </summary>
    internal void 国王受伤(int pcindex, int 攻击, float delay)
    {
        if (pcindex == GameCenter.battleSystem.本机玩家编号)
        {
            P1Arm.PopDam(攻击, delay);
        }
        else
        {
            P2Arm.PopDam(攻击, delay);
        }
    }

    /// <summary>
    /// Plays a unit moving from its current cell to (x, y).
    /// </summary>
    internal void 心灵操控表现(战场单位 ut, int x, int y, float 结算延迟)
    {
        CellsGird[x, y].单位移动表现(CellsGird[ut.X, ut.Y], ut.单位模版, 结算延迟);
    }

    /// <summary>
    /// Local effect description. With a position it is placed 60 units below that cell's landpoint,
    /// outside the layout area; without one it joins the layout list. The item gets the local flag
    /// and the local description area.
    /// </summary>
    internal void 我方异能提示(string 说明文本, float 持续时间, Sprite icon, dCard ca = null, Vect mypos = null, List<Vect> pos = null, BattleState.异能提示类型 type = BattleState.异能提示类型.烧卡)
    {
        GameObject obj = Instantiate(我方触发效果说明ITEM);
        EventUIItemCtrl ctrl = obj.GetComponent<EventUIItemCtrl>();
        if (mypos != null)
        {
            obj.transform.SetParent(我方触发效果说明区域.parent);
            ctrl.transform.position = CellsGird[mypos.X, mypos.Y].landpoint.transform.position + Vector3.down * 60;
        }
        else
        {
            // Layout is enabled only for items placed in the list.
            ctrl.GetComponent<LayoutElement>().enabled = true;
            obj.transform.SetParent(触发效果说明区域);
            ctrl.transform.localPosition = Vector3.zero;
        }

        obj.transform.localScale = Vector3.one;
        ctrl.初始化(说明文本, 持续时间, true, icon, 我方触发效果说明区域, ca, mypos, pos, type);
    }

    /// <summary>
    /// Opponent counterpart of 我方异能提示; positioned items also go under the local area's parent, and
    /// only the side flag and description area differ.
    /// </summary>
    internal void 敌方异能提示(string 说明文本, float 持续时间, Sprite icon, dCard ca = null, Vect mypos = null, List<Vect> pos = null, BattleState.异能提示类型 type = BattleState.异能提示类型.烧卡)
    {
        GameObject obj = Instantiate(敌方触发效果说明ITEM);
        EventUIItemCtrl ctrl = obj.GetComponent<EventUIItemCtrl>();

        if (mypos != null)
        {
            obj.transform.SetParent(我方触发效果说明区域.parent);
            ctrl.transform.position = CellsGird[mypos.X, mypos.Y].landpoint.transform.position + Vector3.down * 60;
        }
        else
        {
            ctrl.GetComponent<LayoutElement>().enabled = true;
            obj.transform.SetParent(触发效果说明区域);
            ctrl.transform.localPosition = Vector3.zero;
        }

        obj.transform.localScale = Vector3.one;
        ctrl.初始化(说明文本, 持续时间, false, icon, 敌方触发效果说明区域, ca, mypos, pos, type);
    }

    /// <summary>
    /// Switching the burn hint on does nothing after a burn this round; any other call resets the
    /// hover flag and sets the hint.
    /// </summary>
    internal void 提示燃烧卡牌(bool 开启 = true)
    {
        if (开启 && GameCenter.battleSystem.本地玩家数据.本轮烧卡 != null)
        {
            return;
        }
        拖入燃烧区域 = false;
        燃烧卡牌提示.SetActive(开启);
    }

    /// <summary>
    /// Entered while a card is being dragged: a second burn in the same round only shows the limit
    /// hint; otherwise the card is marked as hovering, shrunk to half size at BurnLoc and the mana
    /// animation is primed.
    /// </summary>
    public void Enter燃烧卡牌区域()
    {
        if (Singleton<BattleGuideController>.Instance != null && Singleton<BattleGuideController>.Instance.IsBattleGuide)
        {
            return;
        }

        if (当前使用卡牌 == null || 当前使用卡牌.状态 != BattleUI_HandCard.卡牌UI状态.拖动中)
        {
            return;
        }
        if (GameCenter.battleSystem.本地玩家数据.本轮烧卡 != null)
        {
            烧卡限制提示.gameObject.SetActive(true);
            return;
        }
        拖入燃烧区域 = true;
        烧卡提示.SetBool("In", true);
        当前使用卡牌.烧卡悬停中 = true;
        // The body is moved, not the card root, so leaving the zone can restore it from stpos.
        当前使用卡牌.Body.transform.localScale = Vector3.one * 0.5f;
        当前使用卡牌.Body.transform.position = BurnLoc.position;

        ManaAnim.AnimationState.SetAnimation(0, "mana_read", true);
    }

    /// <summary>
    /// Undoes Enter燃烧卡牌区域 for a dragged card and always hides the limit hint.
    /// </summary>
    public void Exit燃烧卡牌区域()
    {

        烧卡限制提示.gameObject.SetActive(false);
        if (当前使用卡牌 == null || 当前使用卡牌.状态 != BattleUI_HandCard.卡牌UI状态.拖动中)
        {
            return;
        }

        烧卡提示.SetBool("In", false);
        拖入燃烧区域 = false;
        当前使用卡牌.烧卡悬停中 = false;
        // The body is set to zero scale and back to its start position.
        当前使用卡牌.Body.transform.localScale = Vector3.zero;
        当前使用卡牌.Body.transform.localPosition = 当前使用卡牌.stpos;
        ManaAnim.AnimationState.SetAnimation(0, "idle", true);
    }

    public void Dorp燃烧卡牌区域()
    {
        if (当前使用卡牌 == null)
        {
            return;
        }


    }

    /// <summary>
    /// Applies one burn. In replay the chosen side gains 1 mana, records the burned card and loses
    /// it from the hand. In live play the mana animation plays, the local side gains 1 mana,
    /// records the card and loses it, and the ready hint is rechecked.
    /// </summary>
    internal void 确认烧卡(int GUID, bool 对方烧卡 = false)
    {
        AudioPlayer.PlayUI("Charge");
        // Pushes 13 onto the shared msgType queue.
        GameCenter.battleSystem.msgType.Add(13);
        if (GameCenter.battleSystem.State.录像回放)
        {
            playBattleData p = 对方烧卡 ? GameCenter.battleSystem.敌对玩家数据 : GameCenter.battleSystem.本地玩家数据;
            p.剩余法力 += 1;
            // The burned card is looked up in CardInHand before 失去卡牌 removes it, so this order
            // must stay.
            p.本轮烧卡 = new 手牌(GUID, DBtools.GetCardMod(p.CardInHand[GUID].ID), false);
            GameCenter.battleSystem.State.失去卡牌(p, GUID, BattleState.失去卡牌表现枚举.正常, 0);
            return;
        }



        ManaAnim.Skeleton.SetToSetupPose();
        ManaAnim.AnimationState.ClearTracks();
        ManaAnim.AnimationState.SetAnimation(0, "mana_over", false);

        // The idle loop is queued to start after mana_over finishes.
        ManaAnim.AnimationState.AddAnimation(0, "idle", true, 0f);

        GameCenter.battleSystem.本地玩家数据.剩余法力 += 1;


        GameCenter.battleSystem.本地玩家数据.本轮烧卡 = new 手牌(GUID, DBtools.GetCardMod(GameCenter.battleSystem.本地玩家数据.CardInHand[GUID].ID), false);
        GameCenter.battleSystem.State.失去卡牌(GameCenter.battleSystem.本地玩家数据, GUID, BattleState.失去卡牌表现枚举.正常, 0);

        烧卡提示.SetTrigger("OK");
        烧卡提示.SetBool("In", false);
        // The extra mana may make a card affordable, so the ready hint is rechecked.
        判断是否提示Ready按钮();

    }

    /// <summary>
    /// Records a burn the server confirmed: adds 1 mana and stores the burned card without removing
    /// it from the hand or playing animations.
    /// </summary>
    public void 检测到确认烧卡(int GUID)
    {
        GameCenter.battleSystem.本地玩家数据.剩余法力 += 1;
        GameCenter.battleSystem.本地玩家数据.本轮烧卡 = new 手牌(GUID, DBtools.GetCardMod(GameCenter.battleSystem.本地玩家数据.CardInHand[GUID].ID), false);
        判断是否提示Ready按钮();
    }

    internal void 提示对方烧卡(Vect burn)
    {
        if (burn == null)
        {
            return;
        }

        // The burn data carries the card's GUID in X; that enemy card is hidden instantly and
        // removed. The GUID must be in EmHandCards.
        BattleUI_HandCard 那张牌 = EmHandCards[burn.X];
        那张牌.隐藏卡牌(BattleState.失去卡牌表现枚举.瞬间);
        EmHandCards.Remove(burn.X);

    }

    /// <summary>
    /// Leaves the battle: stops music, resets state, empties the msgType queue so stale entries are
    /// not handled later, hides the level panel and exits.
    /// </summary>
    public void 返回菜单()
    {
        AudioPlayer.Stop(AudioTypeCode.Music);
        GameCenter.battleSystem.State.重连初始化();
        GameCenter.battleSystem.msgType.Clear();
        lvObj.SetActive(false);
        GameMain.Instance.ExitBattle();

    }

    /// <summary>
    /// Live surrender: deselects, closes settings, shows the wait mask and sends the surrender
    /// request. Ignored during replay.
    /// </summary>
    public void 发起投降()
    {
        if (GameCenter.battleSystem.State.录像回放)
        {
            return;
        }
        使用卡牌(null);
        设置界面.SetActive(false);
        WaitMask.SetActive(true);
        ReqSurrenderMessage msg = new ReqSurrenderMessage();
        Networker.Instance.SendMessage(msg, msg.GetId());
    }

    /// <summary>
    /// On release, a slider above 0.8 surrenders, then the slider always snaps back to 0: 0.85
    /// surrenders, 0.8 does not.
    /// </summary>
    public void hoverSurr(bool On)
    {
        if (!On)
        {
            if (SurButton.value > 0.8f)
            {
                发起投降();
            }
            SurButton.value = 0;
        }
    }

    /// <summary>
    /// Points the trigger cell's effect at its target. Both target values negative means the global
    /// effect spot; only X negative means a fist panel row, P1Arm when X is −1 − 本机玩家编号 (−1 for
    /// local index 0, −2 for 1); only Y negative means the fist of the player whose index is X;
    /// otherwise the target cell.
    /// </summary>
    public void 表现对目标特效(int PCindex, string 特效ID, int 触发坐标X, int 触发坐标Y, int 目标x, int 目标y, float 结算延迟)
    {
        if (string.IsNullOrEmpty(特效ID))
        {
            return;
        }

        float 方向 = 1;

        if (目标x < 0 && 目标y < 0)
        {
            方向 = PCindex == GameCenter.battleSystem.本机玩家编号 ? 1 : -1;
            CellsGird[触发坐标X, 触发坐标Y].SetEffectInfo(全局特效位置, CellsGird[触发坐标X, 触发坐标Y].landpoint.transform.parent);
        }
        else if (目标x < 0)
        {
            HAND_UI arm = (目标x == -1 - GameCenter.battleSystem.本机玩家编号) ? P1Arm : P2Arm;
            CellsGird[触发坐标X, 触发坐标Y].SetEffectInfo(arm.各横列特效位置[目标y], CellsGird[触发坐标X, 触发坐标Y].landpoint.transform.parent);
        }
        else if (目标y < 0)
        {
            HAND_UI arm = (目标x == GameCenter.battleSystem.本机玩家编号) ? P1Arm : P2Arm;
            方向 = (目标x == GameCenter.battleSystem.本机玩家编号) ? 1 : -1;
            CellsGird[触发坐标X, 触发坐标Y].SetEffectInfo(arm.拳头特效位置, CellsGird[触发坐标X, 触发坐标Y].landpoint.transform.parent);
        }
        else
        {
            CellsGird[触发坐标X, 触发坐标Y].SetEffectInfo(CellsGird[目标x, 目标y].landpoint.transform.parent, CellsGird[触发坐标X, 触发坐标Y].landpoint.transform.parent);

        }

    }


    /// <summary>
    /// Delayed, spawning version of the routing above: after the delay it loads "Fx/" plus the ID
    /// and records the same kind of target on its EffectToTarget component. An unknown effect does
    /// nothing.
    /// </summary>
    public IEnumerator 表现对目标特效(int PCindex, string 特效ID, int 触发坐标X, int 触发坐标Y, int 目标x, int 目标y, float 结算延迟, int tag)
    {
        if (结算延迟 > 0)
        {
            yield return new WaitForSeconds(结算延迟);
        }
        // Null and empty IDs both end without spawning anything.
        if (特效ID != null)
        {
            if (string.IsNullOrEmpty(特效ID))
            {
                yield break;
            }
            GameObject asttt = GameDatas.UseObject("Fx/" + 特效ID);
            if (asttt != null)
            {
                GameObject obj = Instantiate(asttt);
                float 方向 = 1;

                if (目标x < 0 && 目标y < 0)
                {
                    方向 = PCindex == GameCenter.battleSystem.本机玩家编号 ? 1 : -1;
                    obj.GetComponent<EffectToTarget>().记录Target(全局特效位置, CellsGird[触发坐标X, 触发坐标Y].landpoint.transform.parent);
                }
                else if (目标x < 0)
                {
                    HAND_UI arm = (目标x == -1 - GameCenter.battleSystem.本机玩家编号) ? P1Arm : P2Arm;
                    obj.GetComponent<EffectToTarget>().记录Target(arm.各横列特效位置[目标y], CellsGird[触发坐标X, 触发坐标Y].landpoint.transform.parent);
                }
                else if (目标y < 0)
                {
                    HAND_UI arm = (目标x == GameCenter.battleSystem.本机玩家编号) ? P1Arm : P2Arm;
                    方向 = (目标x == GameCenter.battleSystem.本机玩家编号) ? 1 : -1;
                    obj.GetComponent<EffectToTarget>().记录Target(arm.拳头特效位置, CellsGird[触发坐标X, 触发坐标Y].landpoint.transform.parent);
                }
                else
                {
                    obj.GetComponent<EffectToTarget>().记录Target(CellsGird[目标x, 目标y].landpoint.transform.parent, CellsGird[触发坐标X, 触发坐标Y].landpoint.transform.parent);

                }
                // Flips the effect for the opponent: with both targets negative and PCindex not
                // the local player, x scale is −1.
                obj.transform.localScale = new Vector3(方向, 1, 1);
            }
        }
    }

    #region 游戏内设置
    /// <summary>
    /// Music and UI sound controls; Awake restores their values from PlayerPrefs.
    /// </summary>
    public Toggle audioTogle;
    public Slider audioSlider;
    public Toggle soundToggle;
    public Slider soundSlider;

    /// <summary>
    /// Music volume is the slider value when the toggle is on, else 0; both values are saved, with
    /// "mute" stored as 1 when the toggle is on.
    /// </summary>
    public void audioSwich()
    {
        AudioPlayer.SetVolume(AudioTypeCode.Music, audioTogle.isOn ? audioSlider.value : 0);
        PlayerPrefs.SetFloat("volume", audioSlider.value);
        PlayerPrefs.SetInt("mute", audioTogle.isOn ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Same for UI sounds under "sound" and "soundvalue".
    /// </summary>
    public void SoundSwich()
    {
        AudioPlayer.SetVolume(AudioTypeCode.UI, soundToggle.isOn ? soundSlider.value : 0);
        PlayerPrefs.SetInt("sound", soundToggle.isOn ? 1 : 0);
        PlayerPrefs.SetFloat("soundvalue", soundSlider.value);
        PlayerPrefs.Save();
    }

    #endregion


    #region 教学临时存储
    /// <summary>
    /// Cells kept for the guided battle between steps.
    /// </summary>
    internal BattleCell 教学中格子A;
    internal BattleCell 教学中格子B;
    #endregion

    #region 录像
    /// <summary>
    /// While true, Update stops advancing the replay.
    /// </summary>
    private bool 暂停录像 = false;


    public GameObject RepZone;
    public GameObject RepPlayButton;
    public GameObject RepPauseButton;

    /// <summary>
    /// Ends the replay: resets both players, drops the video, leaves replay mode and returns to the
    /// menu.
    /// </summary>
    public void RepStop()
    {
        GameCenter.battleSystem.State.玩家状态[0].Init();
        GameCenter.battleSystem.State.玩家状态[1].Init();
        GameCenter.battleSystem.State.当前阶段 = 游戏阶段.等待玩家加入阶段;
        GameCenter.battleVideoSystem.BattleVideoInfo = null;
        GameCenter.battleSystem.State.录像回放 = false;
        GameCenter.battleSystem.State.IsVictoryOrDefeat = false;
        返回菜单();
    }
    /// <summary>
    /// Pauses replay and swaps the play and pause buttons.
    /// </summary>
    public void RepPause()
    {
        暂停录像 = true;
        RepPlayButton.SetActive(true);
        RepPauseButton.SetActive(false);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIBeginCD);
    }
    /// <summary>
    /// Resumes replay and swaps the buttons.
    /// </summary>
    public void RepPlay()
    {
        暂停录像 = false;
        RepPlayButton.SetActive(false);
        RepPauseButton.SetActive(true);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIBeginCD);
    }

    /// <summary>
    /// Jumps to the next recorded round's deploy state and restarts the round clock; nothing
    /// happens on the last round. With 5 rounds, round 3 jumps to index 4 and round 4 stays.
    /// </summary>
    public void RepNext()
    {
        if (GameCenter.battleVideoSystem.BattleVideoInfo.RoundInfos.Count <= GameCenter.battleSystem.State.回合数 + 1)
        {
            return;
        }
        // Resetting the cursor makes 录像推移 rescan from the start, stepping over earlier rounds.
        nextmove = 0;
        GameCenter.battleSystem.State.回合经过时间 = 0;
        GameCenter.battleSystem.InitDeployInfo(GameCenter.battleVideoSystem.BattleVideoInfo.RoundInfos[GameCenter.battleSystem.State.回合数 + 1]);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIBeginCD);
    }
    /// <summary>
    /// Jumps back one round; round 0 stays.
    /// </summary>
    public void RepBack()
    {
        if (GameCenter.battleSystem.State.回合数 <= 0)
        {
            return;
        }
        nextmove = 0;
        GameCenter.battleSystem.State.回合经过时间 = 0;
        GameCenter.battleSystem.State.IsVictoryOrDefeat = false;
        GameCenter.battleSystem.InitDeployInfo(GameCenter.battleVideoSystem.BattleVideoInfo.RoundInfos[GameCenter.battleSystem.State.回合数 - 1]);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIBeginCD);
    }

    /// <summary>
    /// Fast-forwards the current round's operations without waiting for their times. It stops when
    /// the cursor is at 0, at an operation from a later round, at the end of deployment or at a
    /// surrender. Card operations are applied only after a replay card has appeared; otherwise the
    /// cursor steps back and the method returns.
    /// </summary>
    public void RepFast()
    {
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIBeginCD);
        for (int i = nextmove; i < GameCenter.battleVideoSystem.BattleVideoInfo.OperateInfos.Count; i++)
        {
            nextmove = i;
            // With the cursor at 0 nothing is applied.
            if (nextmove == 0)
            {
                return;
            }
            OperateInfo info = GameCenter.battleVideoSystem.BattleVideoInfo.OperateInfos[i];
            if (info.Round < GameCenter.battleSystem.State.回合数)
            {
                continue;
            }
            else if (info.Round > GameCenter.battleSystem.State.回合数)
            {
                return;
            }
            Deploy deploy;
            switch ((玩家操作记录类型)info.OperateType)
            {
                case 玩家操作记录类型.使用卡牌:
                    // Each card operation needs the isAddCard mark set by 获得卡牌表现 and consumes it.
                    if (isAddCard == false)
                    {
                        nextmove--;
                        return;
                    }
                    else
                    {
                        isAddCard = false;
                    }
                    deploy = new Deploy();
                    deploy.CardId = info.Deploy.CardId;
                    deploy.Guid = info.Deploy.Guid;
                    deploy.Round = info.Deploy.Round;
                    deploy.X = info.Deploy.X;
                    deploy.Y = info.Deploy.Y;
                    deploy.Fighter = info.Deploy.Fighter;
                    确认使用卡牌(deploy, info.BoxerIndex == 1);

                    break;
                case 玩家操作记录类型.取消使用卡牌:
                    if (isAddCard == false)
                    {
                        nextmove--;
                        return;
                    }
                    else
                    {
                        isAddCard = false;
                    }
                    deploy = new Deploy();
                    deploy.CardId = info.Deploy.CardId;
                    deploy.Guid = info.Deploy.Guid;
                    deploy.Round = info.Deploy.Round;
                    deploy.X = info.Deploy.X;
                    deploy.Y = info.Deploy.Y;
                    deploy.Fighter = info.Deploy.Fighter;
                    确认取消部署(deploy.Guid, info.BoxerIndex == 1);
                    break;
                case 玩家操作记录类型.烧卡:
                    if (isAddCard == false)
                    {
                        nextmove--;
                        return;
                    }
                    else
                    {
                        isAddCard = false;
                    }
                    确认烧卡(info.Deploy.Guid, info.BoxerIndex == 1);
                    break;
                case 玩家操作记录类型.部署结束:
                    GameCenter.battleSystem.State.玩家状态[info.BoxerIndex].结束部署 = true;
                    break;
                case 玩家操作记录类型.部署阶段结束:
                    GameCenter.battleSystem.State.Logdebug("RepFast  ==  玩家操作记录类型.部署阶段结束 == BattleUI_Sys == 2061 == seed ==", info.Seed);
                    GameCenter.battleSystem.randomFactory = new RandomFactory(info.Seed);
                    部署阶段结束();
                    nextmove++;
                    // The clock jumps to the operation's recorded time, e.g. 12500 ms becomes 12.5
                    // s, so 录像推移 resumes from the next operation.
                    GameCenter.battleSystem.State.回合经过时间 = info.DurationRoundTime / 1000f;
                    return;
                case 玩家操作记录类型.投降:
                    GameCenter.battleSystem.State.客户端中心提示("玩家投降", GameCenter.battleSystem.State.玩家状态[info.BoxerIndex].名称);
                    GameCenter.battleSystem.State.Logdebug("玩家操作记录类型.投降  玩家投降");
                    GameCenter.battleSystem.State.当前阶段 = 游戏阶段.战斗结束阶段;
                    nextmove++;
                    GameCenter.battleSystem.State.回合经过时间 = info.DurationRoundTime / 1000f;
                    拳头毁灭动画(info.BoxerIndex);
                    return;
                case 玩家操作记录类型.换卡:
                    replaySelectCard(info.Deploy.Guid, info.BoxerIndex == 1);
                    break;
                case 玩家操作记录类型.换卡结束:
                    // A swap end advances to the next round but the loop continues, which lets
                    // later operations match the new round.
                    replayChangeCard(info.Deploy.Guid, info.BoxerIndex == 1);
                    //不能直接循环跳过
                    GameCenter.battleSystem.State.回合数 += 1;
                    GameCenter.battleSystem.State.回合经过时间 = 0;
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Restarts the replay from round 0 with the clock and the result flag reset.
    /// </summary>
    public void RepRest()
    {
        nextmove = 0;
        GameCenter.battleSystem.State.回合经过时间 = 0;
        GameCenter.battleSystem.State.IsVictoryOrDefeat = false;
        GameCenter.battleSystem.InitDeployInfo(GameCenter.battleVideoSystem.BattleVideoInfo.RoundInfos[0]);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIBeginCD);
    }

    #endregion

    #region 聊天界面

    /// <summary>
    /// The chat form is created once under the chat node and reused afterward.
    /// </summary>
    public void ShowChatUI()
    {
        if (m_battleChatForm == null)
        {
            GameObject prefab = CustomResources.GetPrefabByName("UI/Social/UIBattleChatForm");
            GameObject battleChatForm = Instantiate(prefab);
            battleChatForm.transform.parent = m_chatFormNode;
            battleChatForm.transform.localPosition = Vector3.zero;
            battleChatForm.transform.localScale = Vector3.one;
            m_battleChatForm = battleChatForm.GetComponent<UIBattleChatForm>();
        }
        m_battleChatForm.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows a chat message in the sender's bubble for 5 seconds. Content starting with "&amp;" is
    /// loaded as an animated expression; anything else is shown as a language-key lookup. Content
    /// must not be empty, since Substring(0, 1) throws on an empty string.
    /// </summary>
    private void ShowChatMsg(long sender, string content)
    {
        if (sender == Player.PlayerData.PlayerId)
        {
            var expressionMsgPanel = m_slefChatMsgPanel.transform.Find("expressionMsg").gameObject;
            var textMsgPanel = m_slefChatMsgPanel.transform.Find("textMsg").gameObject;
            if (content.Substring(0, 1) == "&")
            {
                expressionMsgPanel.SetActive(true);
                textMsgPanel.SetActive(false);
                UGUISpriteAnimation spriteUI = expressionMsgPanel.transform.Find("text").GetComponent<UGUISpriteAnimation>();
                loadExpression(spriteUI, content);
            }
            else
            {
                expressionMsgPanel.SetActive(false);
                textMsgPanel.SetActive(true);
                Text chatMsg = textMsgPanel.transform.Find("text").GetComponent<Text>();
                chatMsg.text = LanguageTool.GetTextByKey(content);
            }
            m_selfChatTime = 5;
            m_slefChatMsgPanel.SetActive(true);

        }
        else
        {
            var expressionMsgPanel = m_targetChatMsgPanel.transform.Find("expressionMsg").gameObject;
            var textMsgPanel = m_targetChatMsgPanel.transform.Find("textMsg").gameObject;
            if (content.Substring(0, 1) == "&")
            {
                expressionMsgPanel.SetActive(true);
                textMsgPanel.SetActive(false);
                UGUISpriteAnimation spriteUI = expressionMsgPanel.transform.Find("text").GetComponent<UGUISpriteAnimation>();
                loadExpression(spriteUI, content);
            }
            else
            {
                expressionMsgPanel.SetActive(false);
                textMsgPanel.SetActive(true);
                Text chatMsg = textMsgPanel.transform.Find("text").GetComponent<Text>();
                chatMsg.text = LanguageTool.GetTextByKey(content);
            }
            m_targetChatTime = 5;
            m_targetChatMsgPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Loads frames named expression_1 to expression_9 and stops at the first one missing: with
    /// frames 1 to 4 present, the animation has 4 frames.
    /// </summary>
    private void loadExpression(UGUISpriteAnimation spriteUI, string expression)
    {
        spriteUI.SpriteFrames.Clear();
        for (int i = 1; i < 10; i++)
        {
            string spriteName = expression + "_" + i;
            Sprite spriteFram = CustomResources.GetSpriteByName("Expression/" + spriteName);
            if (spriteFram == null)
            {
                return;
            }
            spriteUI.SpriteFrames.Add(spriteFram);
        }
    }
    #endregion

    #region 换牌

    /// <summary>
    /// Opens the swap panel and moves the hand off-screen to x 5000 when no swap is showing, none
    /// was submitted and no replay runs. In PVP it shows the opponent-swapping label when the panel
    /// is closed during the swap phase, and starts the simulated opponent swap once when an AI is
    /// present.
    /// </summary>
    internal void CardChangeBegin()
    {
        if (!m_ChangeCardPanel.activeSelf
            && !m_isChangeCard
            && !GameCenter.battleSystem.State.录像回放)
        {
            m_ChangeCardPanel.SetActive(true);
            HandCardsZone.localPosition = new Vector3(5000, 0, 0);
        }

        // The waiting label is shown only during the swap phase and only while the local panel is
        // closed.
        if (!m_enemyChangeCarding.transform.parent.gameObject.activeSelf
            && GameCenter.battleSystem.State.当前阶段 == 游戏阶段.换牌阶段
            && !GameCenter.battleSystem.State.录像回放)
        {
            if (!m_ChangeCardPanel.activeSelf)
            {
                if (m_isPVP)
                {
                    m_enemyChangeCarding.transform.parent.gameObject.SetActive(true);
                }
            }
        }


        if (!m_isPVP)
        {
            return;
        }

        if (m_isPVP && m_haveAI && !m_isStartChange)
        {
            StartCoroutine(WaitForChangeCard());
            m_isStartChange = true;
        }
    }
    #endregion

    #region 经验结算
    public GameObject lvObj;
    public Text lvText;
    public Text effectText;
    public Text sliderText;
    public Slider lvSlider;
    public TweenScale effectTween;
    public TweenAlpha effectAlpha;
    public TweenPosition strengthTween;
    public Text strengthText;
    /// <summary>
    /// Reads the gained experience as a protobuf-encoded int and animates it.
    /// </summary>
    private void OnChangeHead(MemoryStream ms)
    {
        int exp = Serializer.Deserialize<int>(ms);
        StartCoroutine(ShowExp(exp));
    }

    /// <summary>
    /// Hides the vitality popup when its tween ends and removes itself from the finished callback.
    /// </summary>
    public void OnHideStrength()
    {
        strengthTween.gameObject.SetActive(false);
        strengthTween.enabled = false;
        EventDelegate.Remove(strengthTween.onFinished, OnHideStrength);
    }

    /// <summary>
    /// Adds gained experience, levels up at most once against the level table, grants that row's
    /// vitality, then animates the bar one point every 0.05 s. Below the first table level the
    /// first row's threshold applies; at or above the last level the level and experience are
    /// pinned to the last row.
    /// </summary>
    public IEnumerator ShowExp(int exp)
    {
        // Before the win panel is showing, the animation waits an extra 0.3 s.
        if (!获胜画面.activeSelf)
        {
            yield return new WaitForSeconds(0.3f);
        }

        yield return new WaitForSeconds(1);

        int maxExp = 0;
        int strength = 0;
        bool isUpgrade = false;
        Player.玩家数据.经验 += exp;
        if (Player.玩家数据.等级 < SrcFactory.t_expContainer.GetList[0].Lv)
        {
            if (Player.玩家数据.经验 >= SrcFactory.t_expContainer.GetList[0].Exp)
            {
                Player.玩家数据.等级 += 1;
                isUpgrade = true;
                Player.玩家数据.经验 -= SrcFactory.t_expContainer.GetList[0].Exp;
                if (Player.玩家数据.经验 < 0)
                {
                    Player.玩家数据.经验 = 0;
                }

                Singleton<EventManager>.Instance.Broadcast<int>(UIEventDefine.UIChangePlayerLv, Player.玩家数据.等级);
            }
            strength = SrcFactory.t_expContainer.GetList[0].Spirit;
            maxExp = SrcFactory.t_expContainer.GetList[0].Exp;
        }
        else if (Player.玩家数据.等级 >= SrcFactory.t_expContainer.GetList[SrcFactory.t_expContainer.GetList.Count - 1].Lv)
        {
            // At the top level the bar shows full, because experience and maximum both take the
            // last row's value.
            Player.玩家数据.等级 = SrcFactory.t_expContainer.GetList[SrcFactory.t_expContainer.GetList.Count - 1].Lv;
            Player.玩家数据.经验 = SrcFactory.t_expContainer.GetList[SrcFactory.t_expContainer.GetList.Count - 1].Exp;
            maxExp = Player.玩家数据.经验;
            strength = SrcFactory.t_expContainer.GetList[SrcFactory.t_expContainer.GetList.Count - 1].Spirit;
        }
        else
        {
            // Finds the row for the current level. Meeting its threshold levels up, keeps the
            // leftover and sizes the bar from the next row: at 130 against a threshold of 100 the
            // level rises with 30 left.
            for (int i = 0; i < SrcFactory.t_expContainer.GetList.Count; i++)
            {
                if (Player.玩家数据.等级 == SrcFactory.t_expContainer.GetList[i].Lv)
                {
                    if (Player.玩家数据.经验 >= SrcFactory.t_expContainer.GetList[i].Exp)
                    {
                        Player.玩家数据.等级 += 1;
                        isUpgrade = true;
                        Player.玩家数据.经验 -= SrcFactory.t_expContainer.GetList[i].Exp;
                        if (Player.玩家数据.经验 < 0)
                        {
                            Player.玩家数据.经验 = 0;
                        }
                        maxExp = SrcFactory.t_expContainer.GetList[i + 1].Exp;
                        strength = SrcFactory.t_expContainer.GetList[i].Spirit;
                        Singleton<EventManager>.Instance.Broadcast<int>(UIEventDefine.UIChangePlayerLv, Player.玩家数据.等级);
                        break;
                    }
                    else
                    {
                        maxExp = SrcFactory.t_expContainer.GetList[i].Exp;
                        strength = SrcFactory.t_expContainer.GetList[i].Spirit;
                        Singleton<EventManager>.Instance.Broadcast<int>(UIEventDefine.UIChangePlayerLv, Player.玩家数据.等级);
                    }
                }
            }
        }

        // The vitality reward is added to the player data and shown as a floating "+N".
        Player.PlayerData.Vitality += strength;
        strengthText.text = "+" + strength.ToString();
        strengthTween.gameObject.SetActive(true);
        strengthTween.enabled = true;
        strengthTween.PlayForward();
        EventDelegate.Add(strengthTween.onFinished, OnHideStrength);

        WarMap.Instance.刷新金币();

        lvText.text = "LV " + Player.玩家数据.等级;
        if (isUpgrade)
        {
            effectText.text = "LV " + Player.玩家数据.等级;
            effectText.gameObject.SetActive(true);
            effectTween.enabled = true;
            effectTween.PlayForward();
            effectAlpha.enabled = true;
            effectAlpha.PlayForward();
            EventDelegate.Add(effectTween.onFinished, OnEffectText);
        }

        sliderText.text = Player.玩家数据.经验 + "/" + maxExp;

        // The bar starts at the pre-reward value, clamped at 0, and steps up one point per tick:
        // 60 experience after gaining 20 with a maximum of 100 goes from 40/100 to 60/100 in about
        // 1 second.
        int slider = Player.玩家数据.经验 - exp;
        if (slider <= 0)
        {
            slider = 0;
        }

        for(int i=0;i< exp;i++)
        {
            slider += 1;
            lvSlider.value = (float)slider / (float)maxExp;
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Hides the level-up text when its tween ends and removes itself from the finished callback.
    /// </summary>
    public void OnEffectText()
    {
        effectTween.gameObject.SetActive(false);
        effectTween.enabled = false;
        effectAlpha.enabled = false;
        EventDelegate.Remove(effectTween.onFinished, OnEffectText);
    }

    /// <summary>
    /// The opponent is still getting ready: the waiting flag makes ClickEndTrunBu show a popup in
    /// non-PVE battles, and the end-turn button is shown.
    /// </summary>
    private void OnBattleWaiting()
    {
        isWatitng = true;
        EndTurnButton.gameObject.SetActive(true);
    }
    #endregion

    /// <summary>
    /// 设置引导位置
    /// </summary>
    public void initGuidePos()
    {
        // Only while the guide is active, it registers screen positions for the drop target, mana,
        // both life labels and the end-turn button.
        if (UIGuideManagerForm.Instance == null || !UIGuideManagerForm.Instance.isGuide)
        {
            return;
        }
        UIGuideManagerForm.Instance.AddPosPoint(PointType.DropCardToFist, new[]
        {
            UITool.CalcPos(HandCardsZone.position,Cam),
            UITool.CalcPos(P1Arm.transform.position,Cam)
        });
        UIGuideManagerForm.Instance.AddPosPoint(PointType.BattleMana,new[]
        {
            UITool.CalcPos(ManaNum.transform.position,Cam),
        });

        UIGuideManagerForm.Instance.AddPosPoint(PointType.BattleHPRight, new[]
        {
            UITool.CalcPos(P2BloodBar.transform.position,Cam),
        });
        UIGuideManagerForm.Instance.AddPosPoint(PointType.BattleHPLeft, new[]
        {
            UITool.CalcPos(P1BloodBar.transform.position,Cam),
        });

        UIGuideManagerForm.Instance.AddPosPoint(PointType.EndTurnBtn,new[]
        {            
            UITool.CalcPos(EndTurnButton.transform.position,Cam),
        });
    }
    #region 生命周期尾声

    // 返回菜单 destroys the screen, and so does a scene loaded over it (a dropped link): either way its handlers go with it
    private void OnDestroy()
    {
        // Clears the battle log and removes the handlers Awake registered, along with the
        // experience message.
        GameCenter.battleSystem.State.ClearLog();
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIBattleInitInfo, 初始化玩家信息);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIDeployState, 回合开始阶段处理);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIDeployEndState, 部署阶段结束);
        Singleton<EventManager>.Instance.UnRegisterEventHandle<float>(UIEventDefine.UIDeployRemainingTime, 部署剩余时间);
        Singleton<EventManager>.Instance.UnRegisterEventHandle<Vect>(UIEventDefine.UIOtherBurnCard, 提示对方烧卡);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIBattleVideoInitInfo, 初始化录像信息);

        //聊天
        Singleton<EventManager>.Instance.UnRegisterEventHandle<long, string>(UIEventDefine.UISocialReceivePVPMsg, ShowChatMsg);
        //正在等待对方库存消息
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIBattleWaiting, OnBattleWaiting);
        Network.注销消息(RalsaRa.MsgType.S2C_经验结算);

        Singleton<EventManager>.Instance.UnRegisterEventHandle(EventType.OnConnect, 重连);
    }

    #endregion
}
