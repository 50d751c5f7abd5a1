/*
 * Static pass-throughs from the game to SelrifenSDK.Instance for login, logout, product prices,
 * server list, payment, exit, event logging and a QQ group link; the component keeps no state.
 */
using UnityEngine;
using Selrifen.SelrifenSDK;

public class StatisticsSelriFen : MonoBehaviour {
    

    void Awake()
    {
        
    }

    public static void LoginOnClick()
    {
        SelrifenSDK.Instance.DoLogin();

        // Logs StartSDKLand once DoLogin returns.
        LogMark(GameInfoCollect.StartSDKLand);
    }

    public static void LogoutOnClick()
    {
        SelrifenSDK.Instance.DoLogout();
    }

    public static void 获取商品价格()
    {
        SelrifenSDK.Instance.GetProductPrice();
    }

    public static void 分享至FB(string path)
    {

    }

    public static void GetServerList()
    {
        SelrifenSDK.Instance.GetServerList();
    }

    public static void LogMark(GameInfoCollect type, string str = "")
    {
        SelrifenSDK.Instance.LogMark(type, str);
    }

    public static void PayOnClick(float 商品价格, string 描述, string item_id, string 商品名, int 角色等级)
    {
        // The first DoPay argument is always 0; the rest pass through in the same order.
        SelrifenSDK.Instance.DoPay(0, 商品价格, 描述, item_id, 商品名, 角色等级);
    }

    public static void PaySuccess(string productName,string revenue,string content_type,string content_id,string currency,string order_id)
    {
        SelrifenSDK.Instance.PaySuccess(productName, revenue, content_type, content_id, currency, order_id);
    }

    public static void ExitOnClick()
    {
        SelrifenSDK.Instance.DoExitGame();
    }

    public static void LoginEventOnClick()
    {
        SelrifenSDK.Instance.EventLogin();
    }

    public static void GoGameMain()
    {
        // Sends the account, Player.名称, the 金钱 value as text and DateTime.Now.ToString(), whose
        // format follows the device's current culture.
        SelrifenSDK.Instance.GoGameMain(ClientSetting.Account, Player.名称, Player.玩家数据.金钱.ToString(), System.DateTime.Now.ToString());
    }

    public static void AppFlyer(StatisticsType type, params string[] para)
    {
        
    }

    public static void QQGroup()
    {
        SelrifenSDK.Instance.OpenQQGroup();
    }
}
