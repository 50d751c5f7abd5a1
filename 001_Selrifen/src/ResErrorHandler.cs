/*
 * Turns a server error reason into a modal dialog. Action casts the message to ResErrorMessage,
 * switches on Reason, and for each listed code shows an OK box titled 错误 with a fixed Chinese
 * text. Pressing OK broadcasts UIReturnLand through the EventManager singleton. Every listed code
 * uses the same callback, so each one ends in the same UI event whatever the error was. A reason
 * not in the list matches no case, so no dialog appears and nothing is broadcast.
 */
using System;
using UnityEngine;
using Selrifen.NetWorker;

public class ResErrorHandler : Handler {
	
	public ResErrorHandler(){
	}

	public override void Action ()
	{
		ResErrorMessage o = (ResErrorMessage)message;
        // The cases group by the texts they show. The 100xx codes cover server state and login,
        // 10100 and 10101 cover entering a map, 10201 covers role creation in the database, and
        // 110xx cover role-name checks.
        switch (o.Reason)
	    {
        // -1 shows the unknown-error text. It matches only when the server sends exactly -1; other
        // unlisted values still show nothing.
        case -1:
                // The lambda runs only after the player presses OK, so the UIReturnLand broadcast
                // waits on the dialog. The trailing null is passed to ShowMessage as given.
                MessageBox.ShowMessage("错误", "未知错误", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
            break;
        case 10000:
                MessageBox.ShowMessage("错误", "服务器关闭", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
                break;
        case 10001:
                MessageBox.ShowMessage("错误", "登录玩家数量达到上限", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
                break;
        case 10002:
                MessageBox.ShowMessage("错误", "IP禁止登录", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
                break;
        case 10003:
                MessageBox.ShowMessage("错误", "登录区服错误", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
                break;
        case 10004:
                MessageBox.ShowMessage("错误", "登录读取帐号失败", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
                break;
		case 10005:
                MessageBox.ShowMessage("错误", "帐号禁止登录", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
				break;
		case 10006:
                MessageBox.ShowMessage("错误", "没有此Gm帐号", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
				break;
		case 10007:
                MessageBox.ShowMessage("错误", "已经在线", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
				break;
		case 10008:
                MessageBox.ShowMessage("错误", "登录没有玩家", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
				break;
		case 10100:
                MessageBox.ShowMessage("错误", "进入地图时玩家正在退出", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
				break;
		case 10101:
                MessageBox.ShowMessage("错误", "进入地图时玩家地图不存在", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
				break;
        case 10201:
                MessageBox.ShowMessage("错误", "角色创建数据库错误", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
                break;
		// The name-length and duplicate-name codes also broadcast UIReturnLand after OK, just like
		// the login failures above.
		case 11001:
                MessageBox.ShowMessage("错误", "角色名太短", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
				break;
		case 11002:
                MessageBox.ShowMessage("错误", "角色名太长", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
				break;
		case 11003:
                MessageBox.ShowMessage("错误", "名字重复", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
				break;
        // 11004 and 11005 show identical text about sensitive words, so the player cannot tell the
        // two apart from the dialog.
        case 11004:
                MessageBox.ShowMessage("错误", "您输入的字符中含有敏感词汇请重新输入", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
                break;
        case 11005:
                MessageBox.ShowMessage("错误", "您输入的字符中含有敏感词汇请重新输入", MessageBoxButtonChoice.Ok, () =>
                {
                    Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIReturnLand);
                }, null);
                break;
        }
	}
}
