/*
 * Base card view that, on Awake, activates its object and looks up the card's images and texts by
 * fixed child paths into protected fields for subclasses. Lookups chain from the "Bg/RaceBg" node
 * and its parent. If any node is missing, the error is logged, fields already found keep their
 * values and the rest stay null.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardBaseOld : MonoBehaviour
{
    protected Image RaceBg;
    protected Image Icon;
    protected Image RarityIcon;
    protected Image RaceIcon;
    protected Image RaceDescIcon;
    protected Image AttackIcon;
    protected Image LifeIcon;
    protected Text NameText;
    protected Text InfoText;
    protected Text CountText;
    protected Text CostText;
    protected Text ATKNumText;
    protected Text HPNumText;
    /// <summary>
    /// Not assigned in this class.
    /// </summary>
    public CardInfo cardInfo;

    /// <summary>
    /// Defers to the virtual OnAwake so subclasses can add or replace setup.
    /// </summary>
    private void Awake()
    {
        this.OnAwake();
    }

    protected virtual void OnAwake()
    {
        base.gameObject.SetActive(true);
        // Transform.Find returns null for a missing path, so the following GetComponent throws and
        // the catch stops all later lookups.
        try
        {
            this.RaceBg = base.transform.Find("Bg").Find("RaceBg").GetComponent<Image>();
            this.Icon = this.RaceBg.transform.Find("IconPos/Icon").GetComponent<Image>();
            this.RaceDescIcon = this.RaceBg.transform.parent.Find("DescIcon/Race").GetComponent<Image>();
            this.RarityIcon = this.RaceBg.transform.parent.Find("RarityIcon").GetComponent<Image>();
            this.InfoText = this.RaceBg.transform.parent.Find("Info").GetComponent<Text>();
            this.NameText = this.RarityIcon.transform.Find("Name").GetComponent<Text>();
            this.AttackIcon = this.RaceBg.transform.parent.Find("AttackIcon").GetComponent<Image>();
            this.ATKNumText = this.AttackIcon.transform.Find("Attack").GetComponent<Text>();
            this.LifeIcon = this.RaceBg.transform.parent.Find("DefendIcon").GetComponent<Image>();
            this.HPNumText = this.LifeIcon.transform.Find("Life").GetComponent<Text>();
            this.CostText = this.RarityIcon.transform.Find("CostIcon/Cost").GetComponent<Text>();
            this.RaceIcon = this.RaceBg.transform.parent.Find("Race").GetComponent<Image>();
        }
        catch (System.Exception exception)
        {
            Debug.Log("获取组件失败" + exception.Message);
        }
    }

    private void Start()
    {
    }
}
