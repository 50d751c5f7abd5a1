/*
 * Client-side BattleState that turns battle events into UI effects on the BattleSystem taken from
 * GameCenter and runs the client's per-phase handling. Most overrides forward to
 * ClientUISys.uiSys, finding board cells in CellsGird by unit coordinates and hand cards by GUID.
 * Deployment records from 收到部署记录 are stored per round, and when the deployment or own-end phase
 * reaches a round that has one, it reseeds the random factory and replays both players' moves
 * instead of counting down. While records run ahead, time runs at 3x until the last received round
 * starts.
 */
using DG.Tweening;
using Selrifen.NetWorker;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
public class BattleStateClient : BattleState
{
    BattleSystem ClientUISys;
    /// <summary>
    /// Set the first time the waiting-for-players phase runs; nothing else in this class reads it.
    /// </summary>
    bool 已发送确定进入房间消息;
    bool 未教学我方生命 = false;//教学信息
    bool 未教学敌方生命 = false;
    bool 未教学攻击玩家 = false;
    bool 未教学单位互攻 = false;
    public List<string> strLog = new List<string>();
    /// <summary>
    /// Log file name is the millisecond part of the creation time, a number from 0 to 999.
    /// </summary>
    string filename = DateTime.Now.Millisecond.ToString();
    /// <summary>
    /// Keyed by round number; 收到部署记录 ignores a second record for a round already stored, and 重连初始化
    /// empties the table.
    /// </summary>
    Dictionary<int, 回合部署记录> 各回合部署记录表 = new Dictionary<int, 回合部署记录>();
    /// <summary>
    /// Round of the newest record stored; 回合开始阶段处理 compares it with the current round to end the
    /// speed-up.
    /// </summary>
    internal int 收到最后回合数 = 0;

    public BattleStateClient()
    {
        玩家状态[0] = new playBattleData(0);
        玩家状态[1] = new playBattleData(1);

        已发送确定进入房间消息 = false;
        strLog = new List<string>();
        filename = DateTime.Now.Millisecond + "";
        各回合部署记录表 = new Dictionary<int, 回合部署记录>();
        收到最后回合数 = 0;
        // GameCenter.battleSystem must already hold a BattleSystem when this is constructed, or
        // the cast throws.
        ClientUISys = ((BattleSystem)(GameCenter.battleSystem));
    }

    /// <summary>
    /// Each call opens the file in append mode, writes one line and closes it, so lines from
    /// earlier calls are kept.
    /// </summary>
    public void SaveLog(string str)
    {
        string path = Application.persistentDataPath + "/" + filename + ".txt";
        using (StreamWriter sw = new StreamWriter(path, true))
        {
            sw.WriteLine(str);
            sw.Flush();
            sw.Close();
        }
    }

    /// <summary>
    /// The combined text goes both to strLog and to the file under persistentDataPath.
    /// </summary>
    public override void Logdebug(params System.Object[] ptext)
    {
        strLog.Add(FLogger.Combine(ptext));
        SaveLog(FLogger.Combine(ptext));
    }

    public void ClearLog()
    {
        strLog.Clear();
    }

    public override void 等待玩家加入阶段处理(float d)
    {
        if (!已发送确定进入房间消息)
        {
            已发送确定进入房间消息 = true;
        }
    }

    public override void 战斗开始阶段处理()
    {
        if (UIGuideManagerForm.Instance != null)
            UIGuideManagerForm.Instance.isCanUseFist = false;
    }

    public override void 回合开始阶段处理()
    {
        // Example: a record for round 5 arrives during round 2, so time runs at 3; when round 5
        // starts here, it drops back to 1.
        ClientUISys.回合开始阶段处理();
        if (回合数 == 收到最后回合数)
        {
            Time.timeScale = 1;
        }
        if (UIGuideManagerForm.Instance != null)
        {
            
            UIGuideManagerForm.Instance.isCanUseFist = false;
            UIGuideManagerForm.Instance.DoGuide(ConditionType.第N回合开始, 回合数); 
        }
    }
    
    public override void 部署阶段处理()
    {
        部署阶段通用处理();
    }

    internal void 重连初始化()
    {
        Time.timeScale = 1;
        各回合部署记录表.Clear();
    }

    void 部署阶段通用处理()
    {
        // A stored record takes over this round: its seed reseeds the random factory, then the
        // opponent's burned cards, the opponent's deployment and the local deployment are shown,
        // and the phase is ended at once.
        if (各回合部署记录表.ContainsKey(回合数))
        {
            回合部署记录 回合部署记录 = 各回合部署记录表[回合数];
            GameCenter.battleSystem.randomFactory = new RandomFactory(回合部署记录.种子);
            // With local player 0 the opponent is 玩家2, otherwise 玩家1; the next two lines pick
            // fields the same way.
            ClientUISys.提示对方烧卡((ClientUISys.本机玩家编号 == 0 ? 回合部署记录.玩家2烧卡 : 回合部署记录.玩家1烧卡));
            ClientUISys.发现对方部署(ClientUISys.本机玩家编号 == 0 ? 回合部署记录.玩家2卡使用 : 回合部署记录.玩家1卡使用);
            ClientUISys.检测本方部署(ClientUISys.本机玩家编号 == 0 ? 回合部署记录.玩家1卡使用 : 回合部署记录.玩家2卡使用);
            ClientUISys.部署阶段结束();
            return;
        }

        // Without a record, only fight types other than the two PVE ones count the deployment time
        // down by the frame time and update the countdown.
        if (GameCenter.battleSystem.fightType != FightType.PVE战役 && GameCenter.battleSystem.fightType != FightType.PVE星海)
        {
            部署剩余时间 -= Time.deltaTime;
            ClientUISys.uiSys.部署阶段15秒倒计时开始(部署剩余时间);
        }
    }

    public override void 己方结束阶段处理()
    {
        部署阶段通用处理();
    }

    public override void 单位阶段结束处理()
    {
        //拳头起来
        ClientUISys.uiSys.ArmAnimator[0].SetBool("撞击中", false);
        ClientUISys.uiSys.ArmAnimator[1].SetBool("撞击中", false);
    }

    public override void 对垒结束阶段处理()
    {
        // Nothing happens once the round count has reached the maximum.
        if (回合数 >= 最大回合数)
        {
            return;
        }
        // Replay advances to the next round locally, skipping the swap phase and resetting both
        // timers, and sends nothing.
        if (录像回放)
        {
            回合数++;
            当前阶段 = 游戏阶段.战斗开始阶段;
            存在换牌阶段 = false;
            阶段经过时间 = 0;
            GameCenter.battleSystem.State.回合经过时间 = 0;
            return;
        }
        阶段经过时间 = 0;
        // The battle guide starts the next round locally; otherwise a finish request goes to the
        // server and, outside PVE, the waiting UI is shown.
        if (Singleton<BattleGuideController>.Instance != null && Singleton<BattleGuideController>.Instance.IsBattleGuide)
        {
            GameCenter.battleSystem.State.OnStartRound();
        }
        else
        {
            //发FINISH消息
            ReqPlayFinishMessage msg = new ReqPlayFinishMessage();
            Networker.Instance.SendMessage(msg, msg.GetId());
            if (GameCenter.battleSystem.fightType != FightType.PVE战役 && GameCenter.battleSystem.fightType != FightType.PVE星海)
            {
                Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIBattleWaiting);
            }
        }
    }

    public override void 战斗结束阶段处理()
    {
        Player.是否在战斗中 = false;
        ClientUISys.uiSys.SettlementWait.SetActive(false);
        // Plays the win or the loss coroutine; with neither flag set, only the wait panel is
        // hidden.
        if (ClientUISys.uiSys.已获胜)
        {
            ClientUISys.uiSys.StartCoroutine(ClientUISys.uiSys.获胜());
            return;
        }
        else if (ClientUISys.uiSys.已失败)
        {
            ClientUISys.uiSys.StartCoroutine(ClientUISys.uiSys.失败());
            return;
        }
    }

    public void SetTeachinData()//用本地数据
    {
        // Each flag is true only when the player has fewer than 5 PVE battles and the
        // account-prefixed PlayerPrefs key is still 0 or absent.
        未教学攻击玩家 = Player.PlayerData.PVE_TotalNum < 5 && PlayerPrefs.GetInt(ClientSetting.Account + "TuAtkpc", 0) == 0;
        未教学单位互攻 = Player.PlayerData.PVE_TotalNum < 5 && PlayerPrefs.GetInt(ClientSetting.Account + "TuAtEa", 0) == 0;
        未教学我方生命 = Player.PlayerData.PVE_TotalNum < 5 && PlayerPrefs.GetInt(ClientSetting.Account + "TuMeDam", 0) == 0;
        未教学敌方生命 = Player.PlayerData.PVE_TotalNum < 5 && PlayerPrefs.GetInt(ClientSetting.Account + "TuEnDam", 0) == 0;
    }

    public override void 治疗单位表现(战场单位 target, int heal, float 动画时间)
    {
        //治疗表现
        //单位头上加血
        if (target == null || heal == 0)
            return;

        ClientUISys.uiSys.CellsGird[target.X, target.Y].POPHEAL(heal, 动画时间);
    }

    public override void 死亡处理表现(战场单位 ut)
    {
        ClientUISys.uiSys.CellsGird[ut.X, ut.Y].单位消失表现(ut.单位模版.死亡表现, 0, 0);
    }

    public override void 显示生成单位(int Id, int X, int Y, float 结算延迟, 单位生成表现枚举 方式)
    {
        ClientUISys.uiSys.CellsGird[X, Y].实施单位部署(Id, 结算延迟, 方式);
    }

    public override void 拳头相撞动画()
    {
        ClientUISys.uiSys.拳头相撞动画开始();
    }

    public override void 游戏结束(int 获胜方, 游戏结束原因 res = 游戏结束原因.玩家生命为0)
    {
        if (录像回放)
        {
            // In replay, the loser's fist (1 - winner) plays its destroy animation.
            ClientUISys.uiSys.拳头毁灭动画(1 - 获胜方);
            IsVictoryOrDefeat = true;
        }
        Debug.Log("    游戏结束   ");
        当前阶段 = 游戏阶段.战斗结束阶段;
        if (Singleton<BattleGuideController>.Instance != null && Singleton<BattleGuideController>.Instance.IsBattleGuide)
        {
            Singleton<BattleGuideController>.Instance.type = 战斗指引流程.BattleVictory;
            Singleton<BattleGuideController>.Instance.有消息 = true;
        }
    }

    public override void 失去手牌客户端表现(playBattleData 玩家u, int GUID, 失去卡牌表现枚举 表现方式, float 延迟)
    {
        ClientUISys.uiSys.失去卡牌(GUID, 玩家u.Index, 表现方式, 延迟);
    }

    public override void 客户端表现额外法力(int 所属玩家INDEX, int 额外法力, int x, int y)
    {
        ClientUISys.uiSys.表现额外法力(所属玩家INDEX, 额外法力, x, y);
    }

    public override void 更新单位显示(战场单位 ut, float 结算延迟)
    {
        ClientUISys.uiSys.CellsGird[ut.X, ut.Y].延迟更新HP显示(结算延迟);
    }

    public override void 玩家受伤表现(int dam, int pindex, float 结算延迟, string 类型)
    {
        ClientUISys.uiSys.国王受伤(pindex, dam, 结算延迟);
    }

    public override void 单位受伤表现(int dam, 战场单位 target, float 结算延迟)
    {
        // Damage is passed negated, so 3 damage pops as -3.
        ClientUISys.uiSys.CellsGird[target.X, target.Y].POPDam(-dam, 结算延迟);
    }

    public override void 单位行动表现(战场单位 atker, 攻击动作枚举 动作, float 动作延迟 = 0)
    {
        ClientUISys.uiSys.CellsGird[atker.X, atker.Y].攻击动作(动作, 动作延迟);
    }

    public override void 客户端获得卡牌表现(int pINDEX, 手牌 card, float 延迟, 获得卡牌表现枚举 表现方式)
    {
        ClientUISys.uiSys.获得卡牌表现(pINDEX, card, 表现方式, 延迟);
    }

    public override void 表现异能产生卡牌(Vect 触发格, int ID, float 延迟)
    {
        ClientUISys.uiSys.StartCoroutine(ClientUISys.uiSys.表现异能产生卡牌(触发格, ID, 延迟));
    }

    public override void 客户端恢复法力表现(int index, int 剩余法力)
    {
        ClientUISys.uiSys.每轮法力回复表现(index, 剩余法力);
    }

    public override void 单位离场表现(战场单位 ut, float 表现延迟时间, 单位离场表现枚举 表现方式)
    {
        ClientUISys.uiSys.CellsGird[ut.X, ut.Y].单位消失表现(表现方式, 表现延迟时间, ut.ID);
    }

    public override void 表现复制单位到手牌(战场单位 ut, float 算出延迟时间)
    {
        ClientUISys.uiSys.StartCoroutine(ClientUISys.uiSys.表现克隆卡牌(ut.X, ut.Y, ut.ID, 算出延迟时间));
    }

    public override void 心灵操控表现(战场单位 ut, int x, int y, float 结算延迟)
    {
        ClientUISys.uiSys.心灵操控表现(ut, x, y, 结算延迟);
    }

    public override void 客户端表现对目标特效(int PCindex, string 特效ID, int 触发坐标X, int 触发坐标Y, int 目标x, int 目标y, float 结算延迟)
    {
        // Spine animation calls the effect directly; otherwise the same effect runs as a coroutine
        // with an extra trailing 0.
        if (GameCenter.IsSpineAnimation)
            ClientUISys.uiSys.表现对目标特效(PCindex, 特效ID, 触发坐标X, 触发坐标Y, 目标x, 目标y, 结算延迟);
        else
            ClientUISys.uiSys.StartCoroutine(ClientUISys.uiSys.表现对目标特效(PCindex, 特效ID, 触发坐标X, 触发坐标Y, 目标x, 目标y, 结算延迟, 0));
    }

    internal void 收到部署记录(回合部署记录 回合部署记录)
    {
        //强制客户端执行部署阶段操作
        if (各回合部署记录表.ContainsKey(回合部署记录.回合数))
        {
            return;
        }
        收到最后回合数 = 回合部署记录.回合数;
        // A record for a later round than the current one speeds time up to 3 so the client
        // catches up.
        if (回合部署记录.回合数 > 回合数)
        {
            Time.timeScale = 3;
        }
        Logdebug("收到部署记录  ==  回合部署记录.回合数   ==  ", 回合部署记录.回合数);
        各回合部署记录表.Add(回合部署记录.回合数, 回合部署记录);
        // Adds 6 to the battle system's msgType list after the record is stored.
        GameCenter.battleSystem.msgType.Add(6);
    }

    public void OnChangeCards(List<int> changes, int playerIndex)
    {
        // Applies the swap to the state of the player at playerIndex.
        执行换卡(changes, 玩家状态[playerIndex]);
    }

    public override void 客户端表现特效(int 触发坐标X, int 触发坐标Y, int PCindex, string 特效ID)
    {
        if (GameCenter.IsSpineAnimation)
            ClientUISys.uiSys.表现对目标特效(PCindex, 特效ID, 触发坐标X, 触发坐标Y, 触发坐标X, 触发坐标Y, 0);
        else
            ClientUISys.uiSys.StartCoroutine(ClientUISys.uiSys.表现对目标特效(PCindex, 特效ID, 触发坐标X, 触发坐标Y, 触发坐标X, 触发坐标Y, 0, 0));
    }

    public override void 弃牌提示(int PCindex, float delay, dCard 相关卡牌)
    {
        ClientUISys.uiSys.StartCoroutine(延迟弃牌提示(PCindex, delay, 相关卡牌));
    }

    private IEnumerator 延迟弃牌提示(int pCindex, float delay, dCard 相关卡牌)
    {
        // The prompt appears only after the given delay; the icon stays null without a card.
        yield return new WaitForSeconds(delay);
        Sprite icon = null;
        if (相关卡牌 != null)
        {
            icon = GameDatas.UseSprite(相关卡牌.图片精灵);
        }
        if (pCindex == ClientUISys.本机玩家编号)
        {
            ClientUISys.uiSys.我方异能提示(LanguageTool.GetTextByKey("失去卡牌：{0}", 相关卡牌.Name), 0.5f, icon, 相关卡牌, null, null, BattleState.异能提示类型.弃牌);
        }
        else
        {
            ClientUISys.uiSys.敌方异能提示(LanguageTool.GetTextByKey("失去卡牌：{0}", 相关卡牌.Name), 0.5f, icon, 相关卡牌, null, null, BattleState.异能提示类型.弃牌);
        }
    }

    public override void 客户端表现结算效应(int 触发坐标X, int 触发坐标Y, int PCindex, string 说明, int 说明参数, float 持续时间, dCard 相关卡牌, List<Vect> 影响区域 = null, BattleState.异能提示类型 type = 异能提示类型.烧卡)
    {
        // The flashes and the prompt run 0.1 seconds shorter than the duration given.
        持续时间 -= 0.1f;
        // Discard prompts skip all cell flashing and only show the prompt.
        if (type != BattleState.异能提示类型.弃牌)
        {
            if (相关卡牌.类型 == 卡牌类型.单位)
            {
                var 起始格子 = ClientUISys.uiSys.CellsGird[触发坐标X, 触发坐标Y];
                // For a unit card the triggering cell flashes its unit if one is deployed there,
                // otherwise the cell itself in the usable state.
                if (当前部署[触发坐标X, 触发坐标Y] != null)
                {
                    起始格子.异能时闪动单位(持续时间, true);
                }
                else
                {
                    起始格子.异能时闪动(持续时间, BattleCell.格子区域状态.可使用);
                }
                // A one-cell area equal to the trigger cell is emptied so that cell is not flashed
                // again below, e.g. area [(2,3)] with trigger (2,3) becomes empty; this changes
                // the caller's list.
                if (影响区域 != null && 影响区域.Count == 1)
                {
                    影响区域.RemoveAll(x => x.X == 触发坐标X && x.Y == 触发坐标Y);
                }
            }
            if (影响区域 != null)
            {
                foreach (var 格 in 影响区域)
                {
                    ClientUISys.uiSys.CellsGird[格.X, 格.Y].异能时闪动单位(持续时间, false);
                    // Area cells show the heal range for beneficial effects and the threat range
                    // for all other types.
                    ClientUISys.uiSys.CellsGird[格.X, 格.Y].异能时闪动(持续时间, type != BattleState.异能提示类型.有益 ? BattleCell.格子区域状态.威胁范围 : BattleCell.格子区域状态.治疗范围);
                }
            }
        }
        Sprite icon = null;
        // The icon comes from the card, or without one from the unit deployed on the trigger cell.
        if (相关卡牌 != null)
        {
            icon = GameDatas.UseSprite(相关卡牌.图片精灵);
        }
        else if (当前部署[触发坐标X, 触发坐标Y] != null)
        {
            icon = GameDatas.UseSprite(当前部署[触发坐标X, 触发坐标Y].单位模版.图片精灵);
        }
        var msg = LanguageTool.GetTextByKey(说明, 说明参数);
        if (PCindex == ClientUISys.本机玩家编号)
        {
            ClientUISys.uiSys.我方异能提示(msg, 持续时间, icon, 相关卡牌, new Vect(触发坐标X, 触发坐标Y), 影响区域, type);
        }
        else
        {
            ClientUISys.uiSys.敌方异能提示(msg, 持续时间, icon, 相关卡牌, new Vect(触发坐标X, 触发坐标Y), 影响区域, type);
        }
    }

    public override void 客户端提示单位静止异能(int x, int y, string text, float 结算延迟, params System.Object[] ps)
    {
        ClientUISys.uiSys.CellsGird[x, y].PopText(LanguageTool.GetTextByKey(text, ps), 结算延迟);
    }

    public override void 客户端提示使用法术(dCard 相关卡牌, playBattleData owenPlayer, int 触发坐标X, int 触发坐标Y, float 持续时间)
    {
        // The card tip sits left for the local player's spells and right for the opponent's.
        ClientUISys.uiSys.ShowCardTip(相关卡牌, (owenPlayer == ClientUISys.本地玩家数据 ? Vector3.left : Vector3.right));
        ClientUISys.uiSys.生产法术提示(相关卡牌, owenPlayer, 触发坐标X, 触发坐标Y);
        // The tip closes at 90% of the duration, e.g. 1.8 s for 2 s.
        ClientUISys.uiSys.StartCoroutine(延迟消除法术提示(持续时间 * 0.9f));
    }

    private IEnumerator 延迟消除法术提示(float delay)
    {
        yield return new WaitForSeconds(delay);
        ClientUISys.uiSys.CloseCardTip();
    }

    public override void 客户端表现烧卡(int pINDEX, int item)
    {
        var 卡牌 = DBtools.GetCardMod(item);
        if (pINDEX == ClientUISys.本机玩家编号)
        {
            // Burn prompts last 1 second and use the card looked up by its id.
            ClientUISys.uiSys.我方异能提示(LanguageTool.GetTextByKey("异能提示_我方烧卡"), 1, GameDatas.UseSprite(卡牌.图片精灵), 卡牌, null, null, 异能提示类型.烧卡);
        }
        else
        {
            ClientUISys.uiSys.敌方异能提示(LanguageTool.GetTextByKey("异能提示_敌方烧卡"), 1, GameDatas.UseSprite(卡牌.图片精灵), 卡牌, null, null, 异能提示类型.烧卡);
        }
    }

    public override void 客户端中心提示(string text, params System.Object[] ps)
    {
        ClientUISys.uiSys.Pop中心提示(LanguageTool.GetTextByKey(text, ps));
    }

    public override void 客户端表现冰封格子(int x, int y, float 延迟)
    {
        ClientUISys.uiSys.CellsGird[x, y].冰封格子(延迟, true);
    }

    public override void 客户端表现暴露卡牌(int seeguid, playBattleData p, float delay)
    {
        if (p == ClientUISys.本地玩家数据)
        {
            // Hand cards are looked up by GUID in the local or the enemy hand, chosen by comparing
            // with the local player data.
            ClientUISys.uiSys.MyHandCards[seeguid].发现(delay);
        }
        else
        {
            ClientUISys.uiSys.EmHandCards[seeguid].发现(delay);
        }
    }

    public override void 客户端更新手牌费用(playBattleData p, 手牌 item)
    {
        if (p == ClientUISys.本地玩家数据)
        {
            ClientUISys.uiSys.MyHandCards[item.GUID].更新法力(item);
        }
        else
        {
            ClientUISys.uiSys.EmHandCards[item.GUID].更新法力(item);
        }
    }

    public override void 换牌阶段结束处理()
    {
    }

    public override void 换牌阶段处理()
    {
        ClientUISys.uiSys.CardChangeBegin();
        // Remaining swap time is truncated to whole seconds for the display.
        ClientUISys.uiSys.setChangeTime((int)换牌剩余时间);
    }

    public override void 换牌录像处理(playBattleData 换卡玩家, int CardGuid)
    {
    }
    
    public override void 换牌阶段摸牌后同步状态(int index)
    {
    }
}
