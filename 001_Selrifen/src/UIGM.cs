using UnityEngine;
using UnityEngine.UI;
using Selrifen.NetWorker;
using System.IO;
using ProtoBuf;
public class UIGM : MonoBehaviour
{

    public InputField mChatInput;
    public Button mChatSend;
    public Button mActiveBtn;
    public Button mUnActiveBtn;
    public GameObject mPanel;
    void Start()
    {
        Network.注册消息(RalsaRa.MsgType.S2C_GM命令执行结果, GM命令执行结果);
    }

    public void ActiveBtn() {
        mChatInput.gameObject.SetActive(true);
        mChatSend.gameObject.SetActive(true);
        mPanel.gameObject.SetActive(true);
        mUnActiveBtn.gameObject.SetActive(true);
        mActiveBtn.gameObject.SetActive(false);
    }
    public void UnActiveBtn() {
        mChatInput.gameObject.SetActive(false);
        mPanel.gameObject.SetActive(false);
        mChatSend.gameObject.SetActive(false);
        mUnActiveBtn.gameObject.SetActive(false);
        mActiveBtn.gameObject.SetActive(true);
    }

    public void SendMsg()
    {
        ReqGmCommandMessage GmCommand = new ReqGmCommandMessage();
        GmCommand.GmCommand = mChatInput.textComponent.text;
        Networker.Instance.SendMessage(GmCommand, GmCommand.GetId());
    }

    public void OnClick(int index)
    {
        ReqGmCommandMessage GmCommand = new ReqGmCommandMessage();
        switch (index)
        {
            case 1:
                GmCommand.GmCommand = "&addgold 9999";
                break;
            case 2:
                GmCommand.GmCommand = "&addenergy 999";
                break;
            case 3:
                GmCommand.GmCommand = "&adddiamond 9999";
                break;
            case 4:
                GmCommand.GmCommand = "&resetmohe";
                break;
            case 5:
                GmCommand.GmCommand = "&addfenchen 9999";
                break;
            case 6:
                GmCommand.GmCommand = "&addallcard";
                break;
            case 7:
                GmCommand.GmCommand = "&addballoon";
                break;
            case 8:
                GmCommand.GmCommand = "&openjifen";
                break;
            case 9:
                GmCommand.GmCommand = "&openjinku";
                break;
            case 10:
                GmCommand.GmCommand = "&openzhousai";
                break;
            case 11:
                GmCommand.GmCommand = "&openmohe";
                break;
            case 12:
                GmCommand.GmCommand = "&SIGNIN";
                break;
             case 13:
                GmCommand.GmCommand = "&openpackage 5";
                break;
              case 14:
                GmCommand.GmCommand = "&winjinku 11";
                break;
              case 15:
                GmCommand.GmCommand = "&yulelevelto 10";
                break;
              case 16:
                GmCommand.GmCommand = "&checkcardpackage";
                break;
              case 17:
                GmCommand.GmCommand = "&restsignin";
                break;
              case 18:
                GmCommand.GmCommand = "&cardpackagepoint 5000";
                break;
              case 19:
                GmCommand.GmCommand = "&pvemaster";
                break;
              case 20:
                GmCommand.GmCommand = "&pveboss";
                break;
              case 21:
                GmCommand.GmCommand = "&suicide";
                break;
              case 22:
                GmCommand.GmCommand = "&resetbox";
                break;
              case 23:
                GmCommand.GmCommand = "&addmonthcard";
                break;
              case 24:
                GmCommand.GmCommand = "&funlvupto 10";
                break;
              case 25:
                GmCommand.GmCommand = "&god 1";
                break;
              case 26:
                GmCommand.GmCommand = "&god 0";
                break;
              case 100:
                GmCommand.GmCommand = "&pay 0";
                break;
              case 101:
                GmCommand.GmCommand = "&paydiamond 1";
                break;
              case 102:
                GmCommand.GmCommand = "&paydiamond 2";
                break;
              case 103:
                GmCommand.GmCommand = "&paydiamond 3";
                break;
              case 104:
                GmCommand.GmCommand = "&paydiamond 4";
                break;
              case 105:
                GmCommand.GmCommand = "&paydiamond 5";
                break;
              case 200:
                GmCommand.GmCommand = "&OPPONENTSURRENDER";
                break;
             case 201:
                GmCommand.GmCommand = "&skipnewbie";
                break;
            default:
                break;
        }

        Networker.Instance.SendMessage(GmCommand, GmCommand.GetId());
    }

    public void GM命令执行结果(MemoryStream ms)
    {
        GM命令执行结果 执行结果 = Serializer.Deserialize<GM命令执行结果>(ms);
        switch (执行结果.GM执行类型)
        {
            case GM命令执行结果枚举.加钱成功:
                Player.PlayerData.Gold += 执行结果.结果.数量;
                break;
            case GM命令执行结果枚举.加活力成功:
                Player.PlayerData.Vitality += 执行结果.结果.数量;
                break;
            case GM命令执行结果枚举.加卡牌成功:
                Player.获得卡牌(执行结果.结果.ID, 执行结果.结果.数量);
                break;
            case GM命令执行结果枚举.加钻石成功:
                Player.PlayerData.Diamonds += 执行结果.结果.数量;
                break;
            case GM命令执行结果枚举.加粉尘成功:
                Player.PlayerData.Dust += 执行结果.结果.数量;
                break;
            case GM命令执行结果枚举.加抽卡包积分成功:
                Player.PlayerData.Points += 执行结果.结果.数量;
                break;
            case GM命令执行结果枚举.增加充值金额成功:
                Player.玩家数据.付费金额 += 执行结果.结果.数量;
                break;
            case GM命令执行结果枚举.加梅基幻术盒成功:
                Player.增加BUFF((int)CardGame.Resource.BUFF效果.攻击翻倍, 1);
                break;
            case GM命令执行结果枚举.加班尼热气球成功:
                Player.增加BUFF((int)CardGame.Resource.BUFF效果.跳过下次铲子, 1);
                break;

            case GM命令执行结果枚举.加蕾拉许愿成功:
                Player.增加BUFF((int)CardGame.Resource.BUFF效果.随机获得一张牌, 1);
                break;
        }

        Player.刷新信息();
    }
}
