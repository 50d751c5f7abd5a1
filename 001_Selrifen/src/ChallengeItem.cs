/*
 * Shows one challenge between two players as a list entry and forwards the local player's actions
 * on it to GameCenter.socialSystem. Refresh must run first: it stores the ClientChallengeInfo and
 * state that the button handlers later read, and switches between an accepted-text panel and a
 * panel with both players' heads. Awake wires the accept, cancel and two head buttons once. Accept
 * may go through a deck picker before sending; cancel sends a refuse or a cancel message depending
 * on whether the local player is the receiver.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeItem : MonoBehaviour
{
    [HideInInspector]
    public Transform m_acceptedPanel = null;
    [HideInInspector]
    public Transform m_challengePanel = null;
    [HideInInspector]
    public Transform m_accepterPanel = null;

    [HideInInspector]
    public Image m_requesterHead = null;
    [HideInInspector]
    public Text m_requesterName = null;

    [HideInInspector]
    public Image m_accepterHead = null;
    [HideInInspector]
    public Text m_accepterName = null;

    [HideInInspector]
    public Button m_acceptBtn = null;
    [HideInInspector]
    public Button m_cancelBtn = null;
    [HideInInspector]
    public Text m_acceptedInfo = null;

    [HideInInspector]
    public GameObject m_requesterVictory = null;
    [HideInInspector]
    public GameObject m_accepterVictory = null;


    [HideInInspector]
    public Button m_requesterBtn = null;
    [HideInInspector]
    public Button m_accepterBtn = null;

    /// <summary>
    /// Set only by Refresh and null until then, which ChallengeID, the accept handler and the head
    /// handlers check for.
    /// </summary>
    private ClientChallengeInfo m_challengeInfo = null;

    /// <summary>
    /// State from the last Refresh; onAcceptChallenge sends nothing unless it is
    /// ChallengeStateRequest.
    /// </summary>
    private SocialSystem.ChallengeStateEnum m_challengeState;
    /// <summary>
    /// Yields 0 while Refresh has not yet been given a challenge.
    /// </summary>
    public long ChallengeID
    {
        get
        {
            return m_challengeInfo == null ? 0 : m_challengeInfo.Challenge.ChallengeId;
        }
    }
    void Awake()
    {
        m_acceptBtn.onClick.AddListener(this.onAcceptChallenge);
        m_cancelBtn.onClick.AddListener(this.onCancelChallenge);

        m_requesterBtn.onClick.AddListener(this.ShowRequesterInfo);
        m_accepterBtn.onClick.AddListener(this.ShowAccepterInfo);

        // The cancel button starts hidden; Refresh turns it on only for pending challenges
        // received by the local player.
        m_cancelBtn.gameObject.SetActive(false);

    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Refresh(ClientChallengeInfo challengeInfo, SocialSystem.ChallengeStateEnum state)
    {                
        this.m_challengeInfo = challengeInfo;

        this.m_challengeState = state;

        // Accepted challenges show only a sentence built from the localization key with the
        // receiver's and then the sender's name, and the head panel is hidden.
        if (state == SocialSystem.ChallengeStateEnum.ChallengeStateAccepted)
        {
            this.m_acceptedPanel.gameObject.SetActive(true);
            this.m_challengePanel.gameObject.SetActive(false);

            this.m_acceptedInfo.text = LanguageTool.GetTextByKey(
                "接受了挑战",
                this.m_challengeInfo.ReceiverShowInfo.Name,
                this.m_challengeInfo.SenderShowInfo.Name);
        }
        else
        {
            
            this.m_acceptedPanel.gameObject.SetActive(false);
            this.m_challengePanel.gameObject.SetActive(true);

            
            this.m_requesterName.text = m_challengeInfo.SenderShowInfo.Name;
            var head = SrcFactory.t_headContainer.GetBean(this.m_challengeInfo.SenderShowInfo.Head);
            if(head != null)
            {
                this.m_requesterHead.sprite = CustomResources.GetSpriteByName("UI/Head/"+head.CardId);
                // Head bean Size is a percentage: Size 120 gives a uniform scale of 1.2, 80 gives
                // 0.8. When no bean matches, the sprite and scale from an earlier Refresh stay.
                this.m_requesterHead.transform.localScale = new Vector3(head.Size/100.0f, head.Size / 100.0f, head.Size / 100.0f);
            }
                
            

            // Finished challenges show both players and a winner marker; any other non-accepted
            // state shows only the requester together with the accept button.
            if (state == SocialSystem.ChallengeStateEnum.ChallengeStateOver)
            {
                this.m_accepterName.text = m_challengeInfo.ReceiverShowInfo.Name;
                var head1 = SrcFactory.t_headContainer.GetBean(this.m_challengeInfo.ReceiverShowInfo.Head);
                if (head1 != null)
                {
                    this.m_accepterHead.sprite = CustomResources.GetSpriteByName("UI/Head/"+head1.CardId);
                    this.m_accepterHead.transform.localScale = new Vector3(head1.Size / 100.0f, head1.Size / 100.0f, head1.Size / 100.0f);
                }

                this.m_accepterPanel.gameObject.SetActive(true);

                this.m_acceptBtn.gameObject.SetActive(false);


                this.m_challengePanel.Find("background").gameObject.SetActive(false);

                // A negative result means none is recorded, so it is logged and neither victory
                // marker is changed; 0 marks the requester as winner, anything above 0 the
                // accepter.
                if (GameCenter.socialSystem.getChallengeResult(m_challengeInfo.Challenge.ChallengeId) < 0)
                {
                    FLogger.LogError("ChallengeResult is Empty, ChallengeId = " + m_challengeInfo.Challenge.ChallengeId);
                }
                else if (GameCenter.socialSystem.getChallengeResult(m_challengeInfo.Challenge.ChallengeId) == 0)// requester
                {                    
                    this.m_requesterVictory.gameObject.SetActive(true);
                    this.m_accepterVictory.gameObject.SetActive(false);
                }
                else// accepter
                {                    
                    this.m_requesterVictory.gameObject.SetActive(false);
                    this.m_accepterVictory.gameObject.SetActive(true);
                }
            }
            else
            {
                this.m_accepterPanel.gameObject.SetActive(false);
                this.m_acceptBtn.gameObject.SetActive(true);
                this.m_cancelBtn.gameObject.SetActive(m_challengeInfo.Challenge.Receiver.PlayerId == Player.PlayerData.PlayerId);
                this.m_challengePanel.Find("background").gameObject.SetActive(true);
            }

        }
    }


    /// <summary>
    /// Accepting needs stored info, the Request state and a local player who is not the sender; the
    /// first two failures are logged, the third returns silently.
    /// </summary>
    private void onAcceptChallenge()
    {
        if (this.m_challengeInfo == null)
        {            
            FLogger.LogError("challengeInfo is null");
            return;
        }

        if (this.m_challengeState != SocialSystem.ChallengeStateEnum.ChallengeStateRequest)
        {            
            FLogger.LogError("challengeState is error = " + this.m_challengeState);            
            return;
        }
        if (this.m_challengeInfo.Challenge.Sender.PlayerId == Player.PlayerData.PlayerId)
            return;
        // 选择卡组
        if (DeckSelect.Instance != null && DeckSelect.Instance.m_hideToggle.isOn)
        {
            // With the deck selector's hide toggle on, the deck list is skipped and the accept
            // goes out at once.
            AcceptChallenge();
            return;
        }
        // Otherwise the deck list opens with AcceptChallenge as its callback, and the hide toggle
        // is then set on.
        GameMain.Instance.ShowDeckList(GameMain.Instance.GameMainCanvasObj.transform, AcceptChallenge);
        DeckSelect.Instance.setHideToggle(true);

    }

    /// <summary>
    /// Sends ChallengeID, which is 0 if no challenge is stored.
    /// </summary>
    private void AcceptChallenge()
    {
        GameCenter.socialSystem.SendAcceptChallengeMsg(this.ChallengeID);
    }


    /// <summary>
    /// The receiver of a challenge refuses it; any other player, such as the sender, withdraws it.
    /// </summary>
    public void onCancelChallenge()
    {
        if (m_challengeInfo.Challenge.Receiver.PlayerId == Player.PlayerData.PlayerId)
        {
            GameCenter.socialSystem.SendRefuseChallengeMsg(this.ChallengeID);
            return;
        }
        GameCenter.socialSystem.SendCancelChallengeMsg(this.ChallengeID);       
    }

    /// <summary>
    /// Opens the player card for the sender unless there is no challenge or the sender is the local
    /// player; ShowAccepterInfo does the same for the receiver.
    /// </summary>
    void ShowRequesterInfo()
    {
        if (m_challengeInfo == null || m_challengeInfo.Challenge.Sender.PlayerId == Player.PlayerData.PlayerId)
            return;
        Singleton<PlayerCheck>.Instance.Show(GameMain.Instance.GameMainCanvasObj.transform, m_challengeInfo.SenderShowInfo, m_challengeInfo.Challenge.Sender.PlayerId);
    }

    void ShowAccepterInfo()
    {
        if (m_challengeInfo == null || m_challengeInfo.Challenge.Receiver.PlayerId == Player.PlayerData.PlayerId)
            return;
        Singleton<PlayerCheck>.Instance.Show(GameMain.Instance.GameMainCanvasObj.transform, m_challengeInfo.ReceiverShowInfo, m_challengeInfo.Challenge.Receiver.PlayerId);
    }
}
