/*
 * Testing panel: its buttons ask the game server to add all cards, unlock card packs, or add gold,
 * diamonds and crystals typed into three fields. Start registers the add-money reply handler and
 * wires the two buttons. AddMoney is called separately and sends the typed amounts.
 */
using UnityEngine;
using System;
using RalsaRa;
using UnityEngine.UI;
/// <summary>
/// 修改角色属性
/// </summary>
public class playerProperty : MonoBehaviour
{
    //属性栏
    public Text playerCoinText;
    public Text playerCrystalText;
    public Button AddAllBtn;

    //for test
    public Text TempAddCoinInput;
    public Text  TempAddDiamondInput;
    public Text  TempAddCrystalInput;
    public Button  TempAddBtn;
    public Button UnlockBtn;
	public GameObject AddMoneyObj;
    public Button AddDiomondBtn;
    public Button CloseAddMoneyBtn;

    void Start()
    {
        Network.注册消息(RalsaRa.MsgType.S2C_临时加钱结果, AddMoneyCallback);
        //for test
        AddAllBtn.onClick.AddListener(() =>
        {
            try
            {
                // Both test requests send the same message with argument 1; the message type alone
                // selects the server action.
                消息_进入卡包购买 consumeType = new 消息_进入卡包购买(1);
                Network.Instance.GSLink.SendMsg<消息_进入卡包购买>(RalsaRa.MsgType.C2S_临时添加所有卡, consumeType);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message); 
            }
        });
        UnlockBtn.onClick.AddListener(() =>
        {
            // The local flag is set before sending, so it is already true even if the send fails.
            UITool.isUnlockPack = true;
            try
            {
                消息_进入卡包购买 consumeType = new 消息_进入卡包购买(1);
                Network.Instance.GSLink.SendMsg<消息_进入卡包购买>(RalsaRa.MsgType.C2S_临时解锁卡包,consumeType);
            }
            catch (Exception ex)
            {
                Debug.Log(ex . StackTrace );
            }
        });
    }

    //刷新
    public void Refresh()
    {
    }

    /// <summary>
    /// 临时加钱功能,加金币在1级关卡有用
    /// </summary>
    public void AddMoney()
    {
        // All three fields are parsed before anything is sent; an empty or non-numeric field makes
        // int.Parse throw and no request goes out.
        int coinAdd = int.Parse(TempAddCoinInput.text.Trim());
        int diamondAdd = int.Parse(TempAddDiamondInput.text.Trim());
        int crystalAdd = int.Parse(TempAddCrystalInput.text.Trim());
        消息_临时加钱 tempAdd = new 消息_临时加钱(coinAdd, diamondAdd, crystalAdd);
        Network.Instance.GSLink.SendMsg<消息_临时加钱>(RalsaRa.MsgType.C2S_临时加钱,tempAdd);
    }

    public void AddMoneyCallback(System.IO.MemoryStream ms)
    {
        try
        {
            // A failure to read the reply is logged and otherwise ignored.
            消息_临时加钱 player = ProtoBuf.Serializer.Deserialize<消息_临时加钱>(ms);
            Player.PlayerData.Gold += player.coin;
            Player.PlayerData.Diamonds += player.diamond;
            Player.PlayerData.Dust += player.crystal;
            Player.刷新信息();
        }
        catch (Exception)
        {
            Debug.Log("加钱失败");
        }
    }
}
