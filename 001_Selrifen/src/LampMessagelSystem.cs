using System.Collections.Generic;

/// <summary>
/// 跑马灯(全服广播)系统
/// </summary>
public class LampMessagelSystem
{
    private List<string> lampList = new List<string>();

    public List<string> LampList
    {
        get { return lampList; }
    }

    public void Initialization()
    {
    }

    public void UnInitialization()
    {
        lampList.Clear();
    }

    public void SetLampMessageInfo(ResLampMessage msg)
    {
        lampList.Add(LanguageTool.GetTextByKey(((走马灯模板枚举)msg.Lamp.LampType).ToString(), msg.Lamp.Params.ToArray()));
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UILamp_Refresh);
    }
}
