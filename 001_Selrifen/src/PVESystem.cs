/*
 * Tracks the client's stamina (vitality) and stamina-balloon timers, and applies PVE battle
 * results to the player's stage records. Server messages (InitStamina, OnChangeStaminaResult,
 * OnReqBalloon) store absolute timestamps. GetVitalityTime and GetRecoverBallonTime turn those
 * timestamps into remaining time against server time. The two countdown getters copy that
 * remaining time into local counters, which Update lowers each frame. OnChallengeBattleResult
 * creates or updates the stage record, picks the reward tier for the first three wins and
 * broadcasts it, and shows request errors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

//能量
public class PVESystem
{
    /// <summary>
    /// Set by OnChallengeBattleResult: true only when Winner is 0.
    /// </summary>
    public bool BattleResult = false;//战斗的胜负
    /// <summary>
    /// Timestamp in server-time units; the next recovery is due 1800 units after it (see
    /// GetVitalityTime).
    /// </summary>
    public int LastVitalityTime;//上次恢复活力的时间
    public int BalloonNum;//气球数量
    public int RecoverBalloonTime;//上次体力气球刷新时间
    /// <summary>
    /// Local countdown shown by 获取气球刷新倒计时; Update lowers it by frame time between resyncs.
    /// </summary>
    private float showRecoverBoonTime;
    /// <summary>
    /// Last server-derived remaining time seen; a different value triggers a resync of the local
    /// countdown.
    /// </summary>
    private float lastRecoverTime;
    private float lastTime;
    public void Initialization()
    {


    }
    public void UnInitialization()
    {
    }
    /// <summary>
    /// Local stamina countdown; once it is below zero, Update broadcasts UIRecoveryVitality on
    /// every call until 获取体力恢复时间 resyncs it.
    /// </summary>
    public float showVitalityTime = 0f;
    bool isShowEnergy = false; //判断是否是显示活力值时间的，用来播最后一个活力值特效


    /// <summary>
    /// Card ids of the last PVE reward tier paid out, parsed by StringToList; wins past the third
    /// leave it and 金钱奖励 unchanged.
    /// </summary>
    public List<int> 卡牌奖励 = null;
    public int 金钱奖励;
    /// <summary>
    /// Updates the add stamina time.
    /// <para>体力增加的时间戳</para>
    /// </summary>
    public void UpdateAddStaminaTime()
    {
        // Moves the base forward one recovery period, so GetVitalityTime counts toward the next
        // recovery point.
        LastVitalityTime += 1800;
    }

    public void Update()
    {
        if (showVitalityTime > 0f)
        {
            showVitalityTime -= Time.deltaTime;
        }
        showRecoverBoonTime -= Time.deltaTime;
        if (showVitalityTime < 0)
        {
            Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIRecoveryVitality);
        }
    }

    public string 获取气球刷新倒计时()
    {
        float time = GetRecoverBallonTime();
        if (time < 0f)
        {
            return "00:00:00";
        }
        else
        {
            // Resyncs only when the computed remaining time changes; between changes, the value
            // shown comes from the counter that Update lowers.
            if (lastRecoverTime != time)
            {
                lastRecoverTime = time;
                showRecoverBoonTime = time;

            }
            return UITool.dateTime((int)showRecoverBoonTime);
        }
    }

    public string 获取体力恢复时间()
    {
        float time = GetVitalityTime();
        if (time < 0f)
        {
            return "00:00:00";
        }
        else
        {
            if (lastTime != time)
            {
                lastTime = time;
                showVitalityTime = time;
                isShowEnergy = true;
            }
            return UITool.dateTime((int)showVitalityTime);
        }
    }

    public void OnChallengeBattleResult(ResChallengeBattleResultMessage msg)
    {
        GameMainSystem.战斗前页面 = 战斗前页面类型.PVE;
        Player.curMapID = msg.BattleId;
        // BarrierId is split on '_'. For "3_7", the text after the first underscore gives
        // curBattleID 7, rec[0] is 3 (campaign lookup) and rec[1] is 7 (stage number).
        string name = msg.BarrierId.Substring(msg.BarrierId.IndexOf('_') + 1);
        Player.curBattleID = Convert.ToInt32(name);
        T_pveBean barierData = SrcFactory.t_pveContainer.GetBean(msg.BarrierId);
        // Without a table row nothing below runs: no record update, no reward and no error
        // message.
        if (barierData == null)
        {
            return;
        }
        string[] rec = msg.BarrierId.Split('_');
        玩家关卡记录 logData = Player.获取玩家关卡记录(msg.BattleId, int.Parse(rec[1]));

        // First attempt at this stage: the new record starts at one try. It is attached to the
        // existing campaign record, or to a new one added to the player's list.
        if (logData == null)
        {
            logData = new 玩家关卡记录();
            logData.挑战次数 = 1;
            logData.编号 = int.Parse(rec[1]);
            if (barierData != null && barierData.Type == 0)
            {
                logData.是小岛 = true;
            }
            玩家战役记录 battleData = Player.获取玩家战役记录(int.Parse(rec[0]));

            if (battleData != null)
            {
                battleData.增加关卡记录(logData);
            }
            else
            {
                玩家战役记录 newBattle = new 玩家战役记录();
                newBattle.已进入 = true;
                newBattle.战役编号 = msg.BattleId;
                newBattle.增加关卡记录(logData);
                Player.PlayerData.CampaignLogList.Add(newBattle);
            }
        }
        else
        {
            logData.挑战次数++;
        }

        // Winner 0 is a win. The win path returns, so the Result messages below are only shown for
        // other Winner values.
        switch (msg.Winner)
        {
            case 0: // 胜利
                Player.RefreshCardsWinRecord();
                BattleResult = true;
                logData.胜利次数++;
                // Resets the stored loss count under a per-account key.
                PlayerPrefs.SetInt(ClientSetting.Account + "当前负场", 0);
                // Only wins one to three pay out: win n uses tier n of the stage row, and the gold
                // amount is broadcast. Later wins broadcast nothing.
                if (logData.胜利次数 <= 3)
                {
                    if (logData.胜利次数 == 1)
                    {
                        金钱奖励 = barierData.Gold_reward1;
                        卡牌奖励 = StringToList(barierData.Card_reward1);
                    }
                    if (logData.胜利次数 == 2)
                    {
                        金钱奖励 = barierData.Gold_reward2;
                        卡牌奖励 = StringToList(barierData.Card_reward2);
                    }
                    if (logData.胜利次数 == 3)
                    {
                        金钱奖励 = barierData.Gold_reward3;
                        卡牌奖励 = StringToList(barierData.Card_reward3);
                    }
                    Singleton<EventManager>.Instance.Broadcast<int>(UIEventDefine.UIPVEReward, 金钱奖励);
                }
                return;

            default: // 失败
                BattleResult = false;
                // During the tutorial at guide step 32 or 33, the exit-battle guide step is queued
                // to run when the battle ends.
                if (UIGuideManagerForm.Instance != null && UIGuideManagerForm.Instance.isGuide)
                {
                    if (Player.PlayerData.GuideId == 32 || Player.PlayerData.GuideId == 33)
                    {
                        GameMain.Instance.AddOverBattleOver(delegate ()
                        {
                            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.退出战斗, 0);
                        });
                    }
                }
                break;
        }
        switch (msg.Result)
        {
            case 1:
                MessageBox.ShowMessage("提示", "请求挑战关卡失败战役没有开启");   // 战役没有开启
                break;
            case 2:
                MessageBox.ShowMessage("提示", "请求挑战关卡失败没有这个关卡");   // 没有这个关卡
                break;
            case 3:
                MessageBox.ShowMessage("提示", "请求挑战关卡失败体力不够");
               
                break;
        }
    }

    public void OnChangeStaminaResult(ResVitalityChangeMessage msg)
    {
        MessageTipControl.Instance.EndLoading();
        Player.PlayerData.Vitality = msg.Vitality;
        LastVitalityTime = msg.RecoverVitalityTime;
        // Reason 0 only refreshes the map's gold display. Positive reasons other than 49 broadcast
        // the change amount for the balloon UI.
        if (msg.Reason == 0 && WarMap.Instance != null)
        {
            WarMap.Instance.刷新金币();
        }
        if (msg.Reason > 0 && msg.Reason != 49)
        {
            Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIBalloonVitality, msg.ChangeNumber);
            Debug.Log(msg.Reason);

        }
    }

    public void OnReqBalloon(ResVitalityBalloonMessage msg)
    {
        RecoverBalloonTime = msg.RecoverVitalityBalloonTime;
        // The refresh timestamp is stored even when no balloon is spawned.
        if (msg.Balloon < 1 || WarMap.Instance == null)
            return;
        WarMap.Instance.生成气球(msg.Balloon);
    }

    //初始化体力
    public void InitStamina(ResVitalityMessage msg)
    {
        MessageTipControl.Instance.EndLoading();
        Player.PlayerData.Vitality = msg.Vitality;
        LastVitalityTime = msg.RecoverVitalityTime;
        BalloonNum = msg.VitalityBalloon;
        RecoverBalloonTime = msg.RecoverVitalityBalloonTime;
        if (BalloonNum > 0 && WarMap.Instance != null)
        {
            WarMap.Instance.生成气球(GameCenter.pveSystem.BalloonNum);
        }
    }

    /// <summary>
    /// 拿到活力值剩余的时间
    /// </summary>
    /// <returns></returns>
    public float GetVitalityTime()
    {
        //倒计时时间
        float s = LastVitalityTime - GameCenter.heartSystem.GetServerTime() + 1800f;
        // Remaining = base + 1800 - server time. With LastVitalityTime 1000 and server time 2000,
        // this returns 800; a negative result makes 获取体力恢复时间 show 00:00:00.
        return s;
    }

    /// <summary>
    /// 体力气泡刷新时间
    /// </summary>
    /// <returns></returns>
    public float GetRecoverBallonTime()
    {
        // RecoverBalloonTime is already the due time, so the remaining time is a plain difference.
        float s = RecoverBalloonTime - GameCenter.heartSystem.GetServerTime();
        return s;
    }

    /// <summary>
    /// Parses a JSON array such as "[101,102]" into [101, 102]. Null text gives an empty list, and
    /// a non-numeric element makes Convert.ToInt32 throw.
    /// </summary>
    static List<int> StringToList(string text)
    {
        List<int> list = new List<int>();
        if (text == null) return list;
        var data = SimpleJSON.JSON.Parse(text);
        for (int i = 0; i < data.Count; i++)
        {
            string id = data[i].Value;
            list.Add(Convert.ToInt32(id));
        }

        return list;
    }

}
