/*
 * Runs the character-naming screen. Start marks the network as logged in, hooks the login-success
 * message and the UIStartCartoon event, and writes full music and UI volume into PlayerPrefs. Each
 * frame, Update drives Network.Instance. The create button checks the typed name in a fixed order
 * and sends ReqSetPlayerNameMessage only when every check passes. When UIStartCartoon fires,
 * 消息处理_创建角色结果 shows the cartoon effect form, and OnDestroy removes both handlers that Start added.
 */
using Selrifen.NetWorker;
using UnityEngine;
using UnityEngine.UI;

public class CreatePlayer : MonoBehaviour
{
    [SerializeField]
    private InputField inputName;
    [SerializeField]
    private Button 创建按钮;
    [SerializeField]
    private Text 提示文本;
    [SerializeField]
    private InputField inputCode;
    [SerializeField]
    private UICartoonEffectForm UICartoonEffect;
    private void Start()
    {
        Network.Instance.isLogin = true;
        Network.注册消息(RalsaRa.MsgType.ACK_LOGINSUCCESS, Player.消息处理_登录成功);
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIStartCartoon, 消息处理_创建角色结果);
        AudioPlayer.SetVolume(AudioTypeCode.Music, 1.0f);
        // These keys store the same full-volume settings that the SetVolume calls apply, and Save
        // flushes them so they outlast this session.
        PlayerPrefs.SetInt("mute", 1);
        PlayerPrefs.SetFloat("volume", 1.0f);
        AudioPlayer.SetVolume(AudioTypeCode.UI, 1.0f);
        PlayerPrefs.SetInt("sound", 1);
        PlayerPrefs.SetFloat("soundvalue", 1.0f);
        PlayerPrefs.Save();
        // Music is stopped after its volume is raised, so the screen starts silent but at full
        // volume.
        AudioPlayer.Stop(AudioTypeCode.Music);
    }
    private void Update()
    {
        // Network.Instance is updated from this screen's frame loop for as long as the screen
        // exists.
        Network.Instance.Update();
    }

    private void OnDestroy()
    {
        // Removes exactly the pair of handlers registered in Start.
        Network.注销消息(RalsaRa.MsgType.ACK_LOGINSUCCESS);
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIStartCartoon, 消息处理_创建角色结果);
    }

    /// <summary>
    /// Runs as the field changes. Once the GankTools display length reaches 13, it caps the field
    /// at 12 characters, drops the last typed character and warns. For example, a name whose
    /// display length reaches 13 loses its final character.
    /// </summary>
    public void 检测角色名变动()
    {
        int nameLength = GankTools.计算字符串显示长度(inputName.text);
        if (nameLength >= 13)
        {
            inputName.characterLimit = 12;
            inputName.text = inputName.text.Substring(0, inputName.text.Length - 1);
            MessageBox.ShowMessage("提示", "角色名太长", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
        }
    }

    public void 点击创建角色按钮()
    {
        try
        {
            string name = inputName.text;
            int nameLength = GankTools.计算字符串显示长度(name);

            // Checks run in order: empty, shorter than 2, then 13 or more. Each failure shows a
            // message, logs a CreateRoleClientFail mark with its reason and returns without
            // sending, so only display lengths 2 through 12 get past this block.
            if (nameLength == 0)
            {
                MessageBox.ShowMessage("提示", "角色名不能为空", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
                StatisticsSelriFen.LogMark(GameInfoCollect.CreateRoleClientFail, "角色名不能为空");
                return;
            }

            int nameMinLength = 2;

            if (nameLength < nameMinLength)
            {
                MessageBox.ShowMessage("提示", "角色名太短", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
                StatisticsSelriFen.LogMark(GameInfoCollect.CreateRoleClientFail, "角色名太短");
                return;
            }

            if (nameLength >= 13)
            {
                MessageBox.ShowMessage("提示", "角色名太长", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
                StatisticsSelriFen.LogMark(GameInfoCollect.CreateRoleClientFail, "角色名太长");
                return;
            }

            string sInputWord = string.Empty;
            if (GankTools.检查是否含有系统字符(name, out sInputWord) && sInputWord != string.Empty)
            {
                string sMessage = string.Empty;
                // A half-width or full-width space would be invisible inside the message, so the
                // localized word for space is shown instead.
                if (sInputWord == " " || sInputWord == "　")
                {
                    sMessage = string.Format(LanguageTool.GetTextByKey("角色名不能包含系统字符"), LanguageTool.GetTextByKey("空格"));
                }
                else
                {
                    sMessage = string.Format(LanguageTool.GetTextByKey("角色名不能包含系统字符"), sInputWord);
                }
                MessageBox.ShowMessage("提示", sMessage, MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
                StatisticsSelriFen.LogMark(GameInfoCollect.CreateRoleClientFail, "角色名不能包含系统字符");
                return;
            }
            string sInputSensitiveWord = string.Empty;
            // ReplaceKeyWords reports the matched sensitive text through its out parameter, and
            // any non-empty value blocks the name.
            WordFilter.ReplaceKeyWords(name, out sInputSensitiveWord);
            if (sInputSensitiveWord != string.Empty)
            {
                string sMessage = string.Format(LanguageTool.GetTextByKey("您输入的字符中含有敏感词汇请重新输入"), sInputSensitiveWord);

                MessageBox.ShowMessage("提示", sMessage, MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
                StatisticsSelriFen.LogMark(GameInfoCollect.CreateRoleClientFail, "敏感词汇");
                return;
            }

            ReqSetPlayerNameMessage reqSetPlayer = new ReqSetPlayerNameMessage();
            // This sends the unchanged field text, not a filtered copy.
            reqSetPlayer.Name = inputName.text;
            Networker.Instance.SendMessage(reqSetPlayer, reqSetPlayer.GetId());
        }
        catch (System.Exception ex)
        {
            // Exceptions are only logged, so the player sees no message and nothing is sent.
            Debug.LogError(ex.Message);
        }
    }


    public void 消息处理_创建角色结果()
    {
        // The object is activated before Show is called.
        UICartoonEffect.gameObject.SetActive(true);
        UICartoonEffect.Show();
    }
}
