/*
 * Runs one two-player card battle on a 6×3 grid, where columns x 0–2 belong to player 0 and x 3–5
 * to player 1. The board, each cell's trigger registrations, both player states and the round
 * statistics are shared state that all methods read and change. Time enters through 经过时间, which
 * advances a phase state machine and, during combat, steps the 对垒过程 coroutine, using negative
 * 阶段经过时间 values as the wait before the next step. Triggered abilities are not applied at once:
 * they are queued in 已触发效应 by 结算顺序 and drained by 效应结算, which also removes dead units and checks
 * for a winner. Every random choice comes from GameCenter.battleSystem.randomFactory, and all
 * visual feedback goes through abstract or virtual hooks that a subclass implements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public abstract class BattleState
{
    /// <summary>
    /// Units on the battlefield, indexed [x, y]. x 0–2 is player 0's side, with x 2 as its front
    /// column; x 3–5 is player 1's side, with x 3 as its front column. A null entry is an empty
    /// cell.
    /// </summary>
    public 战场单位[,] 当前部署 = new 战场单位[6, 3];
    /// <summary>
    /// One trigger container per cell. 注册触发事件 adds or removes effect names here by area, and
    /// 个体单位触发异能 reads the list for the cell the triggering unit stands on. So an effect registered
    /// onto a cell by a neighbour fires when the unit in that cell triggers.
    /// </summary>
    public 触发效应容器[,] 触发效应容器容器表 = new 触发效应容器[6, 3];
    /// <summary>
    /// Per-cell state. Any value other than 正常 makes 触发冰封效果 buff the unit standing there at round
    /// end.
    /// </summary>
    public 格子状态枚举[,] 格子状态 = new 格子状态枚举[6, 3];
    /// <summary>
    /// Out target for TryGetValue on the player's per-card statistics in 玩家受伤 and 单位死亡. It holds
    /// whichever entry was looked up last.
    /// </summary>
    private 卡牌数据 data;
    public 游戏阶段 当前阶段 = 游戏阶段.等待玩家加入阶段;
    /// <summary>
    /// Incremented by OnStartRound. While it is 0, 补给某玩家 deals the initial hand instead of the
    /// per-round draw and mana.
    /// </summary>
    public int 回合数;
    public float 每回合时限 = 44;
    public float 部署剩余时间;
    /// <summary>
    /// Mulligan countdown in seconds, reduced by deltaTime in the 换牌阶段 branch of 经过时间.
    /// </summary>
    public float 换牌剩余时间 = 30;
    /// <summary>
    /// Time spent in the current phase. 对垒过程 sets it negative before each yield, so 经过时间 does not
    /// step the coroutine again until deltaTime has brought it back to zero or above.
    /// </summary>
    public float 阶段经过时间;
    /// <summary>
    /// Indexed by player index 0 or 1. Many methods reach the opponent as 玩家状态[1 - Index].
    /// </summary>
    public playBattleData[] 玩家状态 = new playBattleData[2];
    public 战斗记录 本次战斗记录 = new 战斗记录();
    public bool 录像回放;
    public bool IsVictoryOrDefeat;
    /// <summary>
    /// Per-side flag that 生成战场单位 sets to 1 once all nine of that side's cells are occupied. Nothing
    /// here clears it.
    /// </summary>
    public int[] 铺满过9格 = new int[2];
    /// <summary>
    /// OnStartRound ends the battle when the incremented 回合数 reaches this value.
    /// </summary>
    public readonly int 最大回合数 = 12;
    public float 回合经过时间;
    /// <summary>
    /// Cleared in 经过时间 when the player has fewer than 3 challenges. It is also cleared at the end
    /// of every OnStartRound that does not end the battle, so only the opening can contain a
    /// mulligan.
    /// </summary>
    public bool 存在换牌阶段 = true;

    //
    // 统计数值
    //
    public Dictionary<int, 卡牌数据>[] 各方卡牌数值统计 = new Dictionary<int, 卡牌数据>[2];

    /// <summary>
    /// Deaths this round across both sides; reset in 清算统计数字.
    /// </summary>
    public int 本轮死亡数;
    /// <summary>
    /// Per-side deaths this round. 清算统计数字 copies them into each player's 上轮死亡数 before zeroing them,
    /// and the cost corrections then read those copies.
    /// </summary>
    public int[] 本轮各方死亡数 = new int[2];
    /// <summary>
    /// Template IDs of the units that died this round, per side, consumed by 复活本轮死亡单位.
    /// </summary>
    public List<int>[] 本轮各方死亡单位 = new List<int>[2];

    public int 总死亡数;

    /// <summary>
    /// Next hand-card GUID. 玩家获得特定卡牌 post-increments it for every grant attempt.
    /// </summary>
    public int 卡牌流水号;
    /// <summary>
    /// Highest attack and life reached per side after a buff; updated only in 操作BUFF.
    /// </summary>
    public int[] 本次单位最高攻击力 = new int[2];
    public int[] 本次单位最高生命 = new int[2];

    /// <summary>
    /// Pending triggered effects, kept in ascending 结算顺序. 效应结算 drains the list from the end, so
    /// higher values settle first.
    /// </summary>
    public List<TriggeredEvent> 已触发效应 = new List<TriggeredEvent>();

    /// <summary>
    /// Seconds that 单位行动 yields after each exchange of blows.
    /// </summary>
    protected float 单位动画时间 = 1;

    /// <summary>
    /// The running 对垒过程 iterator. It is created on 对垒开始阶段 and released after 对垒结束阶段 has waited one
    /// second.
    /// </summary>
    private IEnumerator unitproc;


    /// <summary>
    /// Re-assigns every field to the same value as its initializer. It then gives each cell an
    /// empty trigger container and the 正常 state. The containers must exist before any unit enters,
    /// because 注册触发事件 indexes them directly.
    /// </summary>
    public BattleState()
    {
        this.当前部署 = new 战场单位[6, 3];
        this.触发效应容器容器表 = new 触发效应容器[6, 3];
        this.格子状态 = new 格子状态枚举[6, 3];
        this.当前阶段 = 游戏阶段.等待玩家加入阶段;
        this.回合数 = 0;
        this.部署剩余时间 = 44;
        this.阶段经过时间 = 0;
        this.每回合时限 = 44;
        this.换牌剩余时间 = 30;
        this.本次战斗记录 = new 战斗记录();
        this.录像回放 = false;
        this.IsVictoryOrDefeat = false;
        this.铺满过9格 = new int[2];
        this.最大回合数 = 12;
        this.回合经过时间 = 0;
        this.存在换牌阶段 = true;
        this.各方卡牌数值统计 = new Dictionary<int, 卡牌数据>[2];
        this.本轮死亡数 = 0;
        this.本轮各方死亡数 = new int[2];
        // The two per-side lists stay null here. 单位死亡 creates a list on that side's first death,
        // and 清算统计数字 replaces both lists each round.
        this.本轮各方死亡单位 = new List<int>[2];
        this.总死亡数 = 0;
        this.卡牌流水号 = 0;
        this.本次单位最高攻击力 = new int[2];
        this.本次单位最高生命 = new int[2];
        this.已触发效应 = new List<TriggeredEvent>();
        this.单位动画时间 = 1;
        this.普攻延迟 = 0.05f;
        this.冰封格数 = 0;
        this.双方冰封格数 = new int[2];

        // 初始化
        for (int i = 0; i < 6; i++)
        {
            for (int n = 0; n < 3; n++)
            {
                // Registrations are per cell, so each cell needs a container of its own.
                this.触发效应容器容器表[i, n] = new 触发效应容器();
                this.格子状态[i, n] = 格子状态枚举.正常;
            }
        }
    }
    /// <summary>
    /// 输出日志
    /// </summary>
    /// <param name="ptext"></param>
    public virtual void Logdebug(params object[] ptext)
    {

    }

    /// <summary>
    /// 显示单位，由子类实现
    /// </summary>
    /// <param name="战场单位"></param>
    public virtual void 显示生成单位(int id, int x, int y, float 结算延迟, 单位生成表现枚举 表现)
    { 

    }
    /// <summary>
    /// 生成战场单位 picks 瞬间切换 for system spawns and 渐入 otherwise; 克隆战场单位 uses 克隆.
    /// </summary>
    public enum 单位生成表现枚举
    {
        瞬间切换,
        渐入,
        克隆,
        无
    }

    /// <summary>
    /// 生成战场单位
    /// </summary>
    /// <param name="Id">单位ID</param>
    /// <param name="X"></param>
    /// <param name="Y"></param>
    public 战场单位 生成战场单位(int Id, int X, int Y, float 结算延迟, bool 系统 = false)
    {
        战场单位 ut = new 战场单位(DBtools.GetCardMod(Id), X, Y);
        this.Logdebug("生成单位：", ut.单位模版.Name);
        this.单位入场(ut, X, Y, !系统);

        // Checked after entry, so the new unit counts toward filling its side.
        if (已铺满9格(ut.所属玩家INDEX))
        {
            this.铺满过9格[ut.所属玩家INDEX] = 1;
        }
        this.显示生成单位(Id, X, Y, 结算延迟, 系统 ? 单位生成表现枚举.瞬间切换 : 单位生成表现枚举.渐入);
        return ut;
    }

    /// <summary>
    /// True when every cell of the side's three columns is occupied. Index 0 checks x 0–2, and any
    /// other index checks x 3–5.
    /// </summary>
    private bool 已铺满9格(int index)
    {
        int istart = index == 0 ? 0 : 3;

        for (int i = istart; i < istart + 3; i++)
        {
            for (int n = 0; n < 3; n++)
            {
                if (this.当前部署[i, n] == null)
                {
                    return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Adds (In = true) or removes (In = false) a bound effect's names in the containers of the
    /// cells its area covers; the side is taken from X &lt; 3. Removal must use the same X and Y as
    /// registration. That is why 单位离场 calls this before the unit's coordinates change. A null 效果
    /// does nothing, and each area slot with an empty name is skipped.
    /// </summary>
    private void 注册触发事件(绑定触发效果 效果, int X, int Y, 战场单位 UT, bool In = true)
    {
        if (效果 == null)
        {
            return;
        }
        // Both self slots register on the unit's own cell.
        if (!string.IsNullOrEmpty(效果.效应_自身l))
        {
            触发效应容器容器表[X, Y].注册(效果.效应_自身l, In, UT);
        }
        if (!string.IsNullOrEmpty(效果.效应_自身2))
        {
            触发效应容器容器表[X, Y].注册(效果.效应_自身2, In, UT);
        }
        // Same x column, the other two y values; the unit's own cell is excluded.
        if (!string.IsNullOrEmpty(效果.效应_竖排友军))
        {
            for (int i = 0; i < 3; i++)
            {
                if (Y == i)
                {
                    continue;
                }
                触发效应容器容器表[X, i].注册(效果.效应_竖排友军, In, UT);
            }
        }
        // Same y on the unit's own side; i plus the side offset maps 0–2 onto x 0–2 or x 3–5.
        // Example: X 4, Y 1 registers on (3,1) and (5,1).
        if (!string.IsNullOrEmpty(效果.效应_横排友军))
        {
            for (int i = 0; i < 3; i++)
            {
                if (X == i + (X < 3 ? 0 : 3))
                {
                    continue;
                }
                触发效应容器容器表[i + (X < 3 ? 0 : 3), Y].注册(效果.效应_横排友军, In, UT);
            }
        }
        // All nine cells of the opposite side.
        if (!string.IsNullOrEmpty(效果.效应_敌军))
        {
            for (int i = 0; i < 3; i++)
            {
                for (int n = 0; n < 3; n++)
                {
                    触发效应容器容器表[i + (X < 3 ? 3 : 0), n].注册(效果.效应_敌军, In, UT);
                }
            }
        }
        // The three cells of the opposite side that share the unit's y.
        if (!string.IsNullOrEmpty(效果.效应_对面横排敌军))
        {
            for (int i = 0; i < 3; i++)
            {
                触发效应容器容器表[i + (X < 3 ? 3 : 0), Y].注册(效果.效应_对面横排敌军, In, UT);
            }
        }
        // Every own-side cell except the unit's own.
        if (!string.IsNullOrEmpty(效果.效应_其他友军))
        {
            for (int i = X < 3 ? 0 : 3; i < (X < 3 ? 3 : 6); i++)
            {
                for (int n = 0; n < 3; n++)
                {
                    if (i == X && n == Y)
                    {
                        continue;
                    }
                    触发效应容器容器表[i, n].注册(效果.效应_其他友军, In, UT);
                }
            }
        }
        // Own-side cells at Manhattan distance 1. Example: X 2, Y 0 gives (1,0) and (2,1); (3,0)
        // is excluded because it lies on the other side.
        if (!string.IsNullOrEmpty(效果.效应_十字友军))
        {
            for (int i = X < 3 ? 0 : 3; i < (X < 3 ? 3 : 6); i++)
            {
                for (int n = 0; n < 3; n++)
                {
                    if (Math.Abs(i - X) + Math.Abs(n - Y) != 1)
                    {
                        continue;
                    }
                    触发效应容器容器表[i, n].注册(效果.效应_十字友军, In, UT);
                }
            }
        }
        // The 3×3 neighbourhood, clipped to the own side and to y 0–2, without the centre.
        // Example: X 3, Y 2 gives (3,1), (4,1) and (4,2).
        if (!string.IsNullOrEmpty(效果.效应_四周8格友军))
        {
            for (int i = X - 1; i < X + 2; i++)
            {
                if (i < (X < 3 ? 0 : 3) || i > (X < 3 ? 2 : 5))
                {
                    continue;
                }
                for (int n = Y - 1; n < Y + 2; n++)
                {
                    if (n < 0 || n > 2)
                    {
                        continue;
                    }
                    if (i == X && n == Y)
                    {
                        continue;
                    }
                    触发效应容器容器表[i, n].注册(效果.效应_四周8格友军, In, UT);
                }
            }

        }
        // All 17 other cells, on both sides.
        if (!string.IsNullOrEmpty(效果.效应_全场))
        {
            for (int i = 0; i < 6; i++)
            {
                for (int n = 0; n < 3; n++)
                {
                    if (i == X && n == Y)
                    {
                        continue;
                    }
                    触发效应容器容器表[i, n].注册(效果.效应_全场, In, UT);
                }
            }
        }
        // y − 1 and y + 1 in the same column where they exist, so a unit at y 0 or y 2 registers
        // on one cell only.
        if (!string.IsNullOrEmpty(效果.效应_上下两格))
        {
            for (int n = Y - 1; n < Y + 2; n++)
            {
                if (n < 0 || n > 2)
                {
                    continue;
                }
                if (n == Y)
                {
                    continue;
                }
                触发效应容器容器表[X, n].注册(效果.效应_上下两格, In, UT);
            }
        }
    }
    
    /// <summary>
    /// 经过时间
    /// </summary>
    /// <param name="deltaTime"></param>
    /// <param name="realdt"></param>
    public void 经过时间(float deltaTime, float realdt, 
        int 玩家状态已挑战次数)
    {

        this.阶段经过时间 += deltaTime;// 当前阶段经过时间
        this.回合经过时间 += realdt;
        switch (this.当前阶段)
        {
            case 游戏阶段.等待玩家加入阶段:
                this.等待玩家加入阶段处理(deltaTime);
                break;
            case 游戏阶段.战斗开始阶段:
                // The start phase waits 2 seconds before moving on.
                if (阶段经过时间 < 2)
                {
                    return;
                }

                // Fewer than 3 prior challenges turns off the mulligan, so 换牌阶段 will pass straight
                // through to 回合开始阶段.
                if(玩家状态已挑战次数 < 3)
                {
                    存在换牌阶段 = false;
                }
                //检查是否在新手引导中
                if (Singleton<BattleGuideController>.Instance != null &&
                    Singleton<BattleGuideController>.Instance.IsBattleGuide)
                {
                    // The guide path goes directly to deployment. It breaks before the timer
                    // reset, the initial supply and 战斗开始阶段处理 below.
                    当前阶段 = 游戏阶段.部署阶段;
                    break;
                }
                else
                    当前阶段 = 游戏阶段.换牌阶段;

                this.阶段经过时间 = 0;
                // In replay mode the round statistics are reset first, which also creates the
                // per-side death lists.
                if (录像回放)
                {
                    清算统计数字();
                }
                // 回合数 is still 0 here, so 补给某玩家 deals each player's 初始手牌数.
                this.回合开始补给();
                this.战斗开始阶段处理();
                break;
            case 游戏阶段.换牌阶段:
                // Without a mulligan the phase moves to 回合开始阶段, which has no branch in this
                // switch.
                if (!this.存在换牌阶段)
                {
                    this.当前阶段 = 游戏阶段.回合开始阶段;
                    break;
                }
               
                this.换牌剩余时间 -= deltaTime;
                // On expiry the timer is clamped to 0 and the UI callback runs in place of 换牌阶段处理.
                if (this.换牌剩余时间 < 0)
                {
                    this.换牌剩余时间 = 0;
                    GameCenter.battleSystem.uiSys.onChangeCard();
                    break;
                }

                this.换牌阶段处理();

                bool allPlayerDone = true;
                for (int i = 0; i < 2; i++)
                {
                    if (!this.玩家状态[i].是AI && !this.玩家状态[i].换牌结束)
                    {
                        allPlayerDone = false;
                        break;
                    }
                }
                break;
            case 游戏阶段.部署阶段:
                this.部署阶段处理();
                break;
            case 游戏阶段.己方结束部署等待对手阶段:
                this.己方结束阶段处理();
                break;
            case 游戏阶段.对垒开始阶段:
                // Creating the iterator runs none of its body. Its first step happens on a later
                // call, in 对垒动画阶段.
                this.unitproc = this.对垒过程();
                this.当前阶段 = 游戏阶段.对垒动画阶段;
                break;
            case 游戏阶段.对垒动画阶段:
                if (阶段经过时间 < 0) // 0秒后才开始移动
                {
                    break;
                }
                // Each MoveNext runs 对垒过程 up to its next yield. The yielded value is not read;
                // only the 阶段经过时间 it set before yielding matters.
                if (this.unitproc != null)
                {
                    this.unitproc.MoveNext();
                }
                break;
            case 游戏阶段.对垒结束阶段:
                // Waits one second after the coroutine has set this phase and reset the timer.
                if (阶段经过时间 < 1)
                {
                    break;
                }
                this.unitproc = null;
                this.对垒结束阶段处理();


                break;
            case 游戏阶段.战斗结束阶段:
                this.战斗结束阶段处理();
                break;
        }
    }
    /// <summary>
    /// Phase handlers and client presentation that a subclass implements; this class calls them at
    /// the points where its rules change state.
    /// </summary>
    public abstract void 等待玩家加入阶段处理(float deltaTime);
    public abstract void 战斗开始阶段处理();
    public abstract void 换牌阶段处理();
    public abstract void 换牌阶段结束处理();
    public abstract void 回合开始阶段处理();
    public abstract void 部署阶段处理();
    public abstract void 己方结束阶段处理();
    public abstract void 单位阶段结束处理();
    public abstract void 对垒结束阶段处理();
    public abstract void 战斗结束阶段处理();
    /// <summary>
    /// 玩家换牌后更新状态
    /// </summary>
    /// <param name="index"></param>
    public abstract void 换牌阶段摸牌后同步状态(int index);

    /// <summary>
    /// 换牌时返回战斗录像
    /// </summary>
    /// <param name="换卡玩家"></param>
    /// <param name="CardGuid"></param>
    public abstract void 换牌录像处理(playBattleData 换卡玩家, int CardGuid);

    /// <summary>
    /// 玩家回复生命 also calls this, passing a negative dam with the type 回复.
    /// </summary>
    public abstract void 玩家受伤表现(int dam, int pindex, float 结算延迟, string 类型);
    public abstract void 单位受伤表现(int dam, 战场单位 target, float 结算延迟);
    public abstract void 单位行动表现(战场单位 atker, 攻击动作枚举 动作, float 延迟时间 = 0);
    public abstract void 更新单位显示(战场单位 ut, float 结算延迟);
    public abstract void 拳头相撞动画();
    public abstract void 客户端更新手牌费用(playBattleData p, 手牌 item);
    public abstract void 客户端中心提示(string text, params object[] ps);
    public abstract void 客户端获得卡牌表现(int pINDEX, 手牌 card, float 延迟, 获得卡牌表现枚举 表现方式);
    public abstract void 客户端恢复法力表现(int index, int 剩余法力);
    public abstract void 客户端表现烧卡(int v, int item);
    public abstract void 客户端提示使用法术(dCard 相关卡牌, playBattleData owenPlayer, int 触发坐标X, int 触发坐标Y, float 提示时间);
    public abstract void 客户端表现对目标特效(int index, string 目标格特效ID, int 触发坐标X, int 触发坐标Y, int x, int y, float 结算延迟);
    public abstract void 心灵操控表现(战场单位 ut, int x, int y, float 结算延迟);
    public abstract void 客户端表现特效(int 触发坐标X, int 触发坐标Y, int index, string 触发特效ID);
    public abstract void 客户端表现结算效应(int 触发坐标X, int 触发坐标Y, int index, string 说明, int 说明参数, float 持续时间, dCard 相关卡牌, List<Vect> 影响区域 = null, 异能提示类型 type = 异能提示类型.烧卡);
    public abstract void 客户端表现暴露卡牌(int seeguid, playBattleData p, float delay);
    public abstract void 客户端提示单位静止异能(int x, int y, string key, float 结算延迟, params object[] ps);
    public abstract void 客户端表现冰封格子(int x, int y, float v);
    public abstract void 治疗单位表现(战场单位 target, int heal, float 动画时间);
    public abstract void 游戏结束(int 获胜方, 游戏结束原因 res = 游戏结束原因.玩家生命为0);
    public abstract void 死亡处理表现(战场单位 ut);


    /// <summary>
    /// 部署前触发能力
    /// </summary>
    private void 部署前洞察()
    {
        战场单位[,] BD = this.当前部署;
        int length = BD.GetLength(0);
        int length2 = BD.GetLength(1);
        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < length2; j++)
            {
                战场单位 唤出单位 = BD[i, j];
                if (唤出单位 == null)
                {
                    continue;
                }
                if (唤出单位.数据.部署前洞察 > 0)
                {
                    洞察(唤出单位.数据.部署前洞察, this.玩家状态[1 - 唤出单位.所属玩家INDEX], 0);
                    客户端表现对目标特效(唤出单位.所属玩家INDEX, "dongcha", 唤出单位.X, 唤出单位.Y, 唤出单位.X, 唤出单位.Y, 0f);

                }
                if(唤出单位.数据.部署前暴露 > 0)
                {
                    洞察(唤出单位.数据.部署前暴露, this.玩家状态[唤出单位.所属玩家INDEX], 0);
                    客户端表现对目标特效(唤出单位.所属玩家INDEX, "insight", 唤出单位.X, 唤出单位.Y, 唤出单位.X, 唤出单位.Y, 0f);
                }
            }
        }
    }
    /// <summary>
    /// 回合开始时修正手牌费用
    /// </summary>
    private void 修正手牌费用()
    {
        this.修正某玩家手牌费用(this.玩家状态[1]);
        this.修正某玩家手牌费用(this.玩家状态[0]);
    }

    /// <summary>
    /// 修改手牌的游戏费用，在回合开始前进行
    /// </summary>
    /// <param name="playerServerid"></param>
    private void 修正某玩家手牌费用(playBattleData pc)
    {
        foreach (手牌 ph in pc.CardInHand.Values)
        {
            switch (ph.模板.费用修正)
            {
                case 费用修正类型.正常:
                    break;
                // Each 减 case stores the negated figure, and each 加 case stores the figure itself.
                case 费用修正类型.减上轮我方受伤:
                    ph.费用修正 = -pc.上轮受伤;
                    break;
                case 费用修正类型.减上轮我方死亡数:
                    ph.费用修正 = -pc.上轮死亡数;
                    break;
                case 费用修正类型.减上轮敌方受伤:
                    ph.费用修正 = -this.玩家状态[1 - pc.Index].上轮受伤;
                    break;
                case 费用修正类型.减上轮敌方死亡数:
                    ph.费用修正 = -this.玩家状态[1 - pc.Index].上轮死亡数;
                    break;
                case 费用修正类型.减上轮生物死亡数:
                    ph.费用修正 = -(this.玩家状态[0].上轮死亡数 + this.玩家状态[1].上轮死亡数);
                    break;
                case 费用修正类型.减冰封数:
                    ph.费用修正 = -冰封格数;
                    break;
                case 费用修正类型.减双方手牌差:
                    // Example: own hand 5, enemy hand 3 gives −5 + 3 = −2; the matching 加 case
                    // gives +2.
                    ph.费用修正 = - pc.手牌数 + this.玩家状态[1-pc.Index].手牌数;
                    break;
                case 费用修正类型.减双方生物数差:
                    ph.费用修正 = - pc.生物数 + this.玩家状态[1- pc.Index].生物数;
                    break;
                case 费用修正类型.减双方血量差:
                    ph.费用修正 = -pc.生命 + this.玩家状态[1 - pc.Index].生命;
                    break;
                case 费用修正类型.减我方手牌数:
                    ph.费用修正 = - pc.手牌数;
                    break;
                case 费用修正类型.减我方生物数:
                    ph.费用修正 = - pc.生物数;
                    break;
                case 费用修正类型.减我方血量:
                    ph.费用修正 = -pc.生命;
                    break;
                case 费用修正类型.减敌方手牌数:
                    ph.费用修正 = -this.玩家状态[1-pc.Index].手牌数;
                    break;
                case 费用修正类型.减敌方生物数:
                    ph.费用修正 = -this.玩家状态[1 - pc.Index].生物数;
                    break;
                case 费用修正类型.减敌方血量:
                    ph.费用修正 =-this.玩家状态[1 - pc.Index].生命;
                    break;

                case 费用修正类型.加冰封数:
                    ph.费用修正 = 冰封格数;
                    break;
                case 费用修正类型.加双方手牌差:
                    ph.费用修正 = pc.手牌数 - this.玩家状态[1 - pc.Index].手牌数;
                    break;
                case 费用修正类型.加双方生物数差:
                    ph.费用修正 = pc.生物数 - this.玩家状态[1 - pc.Index].生物数;
                    break;
                case 费用修正类型.加双方血量差:
                    ph.费用修正 = pc.生命 - this.玩家状态[1 - pc.Index].生命;
                    break;
                case 费用修正类型.加我方手牌数:
                    ph.费用修正 =  pc.手牌数;
                    break;
                case 费用修正类型.加我方生物数:
                    ph.费用修正 =  pc.生物数;
                    break;
                case 费用修正类型.加我方血量:
                    ph.费用修正 = pc.生命;
                    break;
                case 费用修正类型.加敌方手牌数:
                    ph.费用修正 = this.玩家状态[1 - pc.Index].手牌数;
                    break;
                case 费用修正类型.加敌方生物数:
                    ph.费用修正 = this.玩家状态[1 - pc.Index].生物数;
                    break;
                case 费用修正类型.加敌方血量:
                    ph.费用修正 = this.玩家状态[1 - pc.Index].生命;
                    break;
                // Race cases reset the correction to 0, then set −1 if the player controls at
                // least one unit of that race. The inner break only leaves the y loop, but any
                // later match writes the same value.
                case 费用修正类型.操控冬神生物减1费:
                    ph.费用修正 = 0;
                    战场单位[,] BD = this.当前部署;
                    int length1 = BD.GetLength(0);
                    int length2 = BD.GetLength(1);
                    for (int i = 0; i < length1; i++)
                    {
                        for (int j = 0; j < length2; j++)
                        {
                            战场单位 战场单位 = BD[i, j];
                            if (战场单位 != null && 战场单位.所属玩家INDEX == pc.Index&&
                               战场单位.单位模版.种族== 种族枚举.冬神使徒)
                            {
                                ph.费用修正 = -1;
                                break;
                            }
                        }
                    }
                    break;
                case 费用修正类型.操控冬神生物减2费:
                    ph.费用修正 = 0;
                    战场单位[,] BD2 = this.当前部署;
                    int length3 = BD2.GetLength(0);
                    int length4 = BD2.GetLength(1);
                    for (int i = 0; i < length3; i++)
                    {
                        for (int j = 0; j < length4; j++)
                        {
                            战场单位 战场单位 = BD2[i, j];
                            if (战场单位 != null && 战场单位.所属玩家INDEX == pc.Index &&
                               战场单位.单位模版.种族 == 种族枚举.冬神使徒)
                            {
                                ph.费用修正 = -2;
                                break;
                            }
                        }
                    }
                    break;
                // Same pattern for the other races; the 减2费 variants write −2.
                case 费用修正类型.操控地狱生物减1费:
                    ph.费用修正 = 0;
                    战场单位[,] BD3= this.当前部署;
                    int length5 = BD3.GetLength(0);
                    int length6 = BD3.GetLength(1);
                    for (int i = 0; i < length5; i++)
                    {
                        for (int j = 0; j < length6; j++)
                        {
                            战场单位 战场单位 = BD3[i, j];
                            if (战场单位 != null && 战场单位.所属玩家INDEX == pc.Index &&
                               战场单位.单位模版.种族 == 种族枚举.炼狱深渊)
                            {
                                ph.费用修正 = -1;
                                break;
                            }
                        }
                    }
                    break;
                case 费用修正类型.操控地狱生物减2费:
                    ph.费用修正 = 0;
                    战场单位[,] BD4 = this.当前部署;
                    int length7 = BD4.GetLength(0);
                    int length8 = BD4.GetLength(1);
                    for (int i = 0; i < length7; i++)
                    {
                        for (int j = 0; j < length8; j++)
                        {
                            战场单位 战场单位2 = BD4[i, j];
                            if (战场单位2 != null && 战场单位2.所属玩家INDEX == pc.Index &&
                               战场单位2.单位模版.种族  == 种族枚举.炼狱深渊)
                            {
                                ph.费用修正 = -2;
                                break;
                            }
                        }
                    }
                    break;
                case 费用修正类型.操控天港生物减1费:
                    ph.费用修正 = 0;
                    战场单位[,] BD5 = this.当前部署;
                    int length9 = BD5.GetLength(0);
                    int length10 = BD5.GetLength(1);
                    for (int i = 0; i < length9; i++)
                    {
                        for (int j = 0; j < length10; j++)
                        {
                            战场单位 战场单位3 = BD5[i, j];
                            if (战场单位3 != null && 战场单位3.所属玩家INDEX == pc.Index &&
                               战场单位3.单位模版.种族== 种族枚举.天堂港)
                            {
                                ph.费用修正 = -1;
                                break;
                            }
                        }
                    }
                    break;
                case 费用修正类型.操控天港生物减2费:
                    ph.费用修正 = 0;
                    战场单位[,] BD6 = this.当前部署;
                    int length11 = BD6.GetLength(0);
                    int length12 = BD6.GetLength(1);
                    for (int i = 0; i < length11; i++)
                    {
                        for (int j = 0; j < length12; j++)
                        {
                            战场单位 战场单位4 = BD6[i, j];
                            if (战场单位4 != null && 战场单位4.所属玩家INDEX == pc.Index &&
                                战场单位4.单位模版.种族  == 种族枚举.天堂港)
                            {
                                ph.费用修正 = -2;
                                break;
                            }
                        }
                    }
                    break;
                case 费用修正类型.操控帝国生物减1费:
                    ph.费用修正 = 0;
                    战场单位[,] BD7 = this.当前部署;
                    int length13 = BD7.GetLength(0);
                    int length14 = BD7.GetLength(1);
                    for (int i = 0; i < length13; i++)
                    {
                        for (int j = 0; j < length14; j++)
                        {
                            战场单位 战场单位5 = BD7[i, j];
                            if (战场单位5 != null && 战场单位5.所属玩家INDEX == pc.Index &&
                                 战场单位5.单位模版.种族 == 种族枚举.帝国军)
                            {
                                ph.费用修正 = -1;
                                break;
                            }
                        }
                    }
                    break;
                case 费用修正类型.操控帝国生物减2费:
                    ph.费用修正 = 0;
                    战场单位[,] BD8 = this.当前部署;
                    int length15 = BD8.GetLength(0);
                    int length16 = BD8.GetLength(1);
                    for (int i = 0; i < length15; i++)
                    {
                        for (int j = 0; j < length16; j++)
                        {
                            战场单位 战场单位6 = BD8[i, j];
                            if (战场单位6 != null && 战场单位6.所属玩家INDEX == pc.Index &&
                                 战场单位6.单位模版.种族  == 种族枚举.帝国军)
                            {
                                ph.费用修正 = -2;
                                break;
                            }
                        }
                    }
                    break;
                case 费用修正类型.操控禅意生物减1费:
                    ph.费用修正 = 0;
                    战场单位[,] BD9 = this.当前部署;
                    int length17 = BD9.GetLength(0);
                    int length18 = BD9.GetLength(1);
                    for (int i = 0; i < length17; i++)
                    {
                        for (int j = 0; j < length18; j++)
                        {
                            战场单位 战场单位7 = BD9[i, j];
                            if (战场单位7 != null && 战场单位7.所属玩家INDEX == pc.Index &&
                               战场单位7.单位模版.种族 == 种族枚举.禅意谷)
                            {
                                ph.费用修正 = -1;
                                break;
                            }
                        }
                    }
                    break;
                case 费用修正类型.操控禅意生物减2费:
                    ph.费用修正 = 0;
                    战场单位[,] BD10 = this.当前部署;
                    int length19 = BD10.GetLength(0);
                    int length20 = BD10.GetLength(1);
                    for (int i = 0; i < length19; i++)
                    {
                        for (int j = 0; j < length20; j++)
                        {
                            战场单位 战场单位8 = BD10[i, j];
                            if (战场单位8 != null && 战场单位8.所属玩家INDEX == pc.Index &&
                               战场单位8.单位模版.种族 == 种族枚举.禅意谷)
                            {
                                ph.费用修正 = -2;
                                break;
                            }
                        }
                    }
                    break;
                case 费用修正类型.操控蛮石生物减1费:
                    ph.费用修正 = 0;
                    战场单位[,] BD11 = this.当前部署;
                    int length21 = BD11.GetLength(0);
                    int length22 = BD11.GetLength(1);
                    for (int i = 0; i < length21; i++)
                    {
                        for (int j = 0; j < length22; j++)
                        {
                            战场单位 战场单位9 = BD11[i, j];
                            if (战场单位9 != null && 战场单位9.所属玩家INDEX == pc.Index &&
                               战场单位9.单位模版.种族 == 种族枚举.蛮石旷野)
                            {
                                ph.费用修正 = -1;
                                break;
                            }
                        }
                    }
                    break;
                case 费用修正类型.操控蛮石生物减2费:
                    ph.费用修正 = 0;
                    战场单位[,] BD12 = this.当前部署;
                    int length23 = BD12.GetLength(0);
                    int length24 = BD12.GetLength(1);
                    for (int i = 0; i < length23; i++)
                    {
                        for (int j = 0; j < length24; j++)
                        {
                            战场单位 战场单位10 = BD12[i, j];
                            if (战场单位10 != null && 战场单位10.所属玩家INDEX == pc.Index &&
                               战场单位10.单位模版.种族 == 种族枚举.蛮石旷野)
                            {
                                ph.费用修正 = -2;
                                break;
                            }
                        }
                    }
                    break;
                case 费用修正类型.操控隐秘生物减1费:
                    ph.费用修正 = 0;
                    战场单位[,] BD13 = this.当前部署;
                    int length25 = BD13.GetLength(0);
                    int length26 = BD13.GetLength(1);
                    for (int i = 0; i < length25; i++)
                    {
                        for (int j = 0; j < length26; j++)
                        {
                            战场单位 战场单位11 = BD13[i, j];
                            if (战场单位11 != null && 战场单位11.所属玩家INDEX == pc.Index &&
                                战场单位11.单位模版.种族 == 种族枚举.隐秘者)
                            {
                                ph.费用修正 = -1;
                                break;
                            }
                        }
                    }
                    break;
                case 费用修正类型.操控隐秘生物减2费:
                    ph.费用修正 = 0;
                    战场单位[,] BD14 = this.当前部署;
                    int length27 = BD14.GetLength(0);
                    int length28 = BD14.GetLength(1);
                    for (int i = 0; i < length27; i++)
                    {
                        for (int j = 0; j < length28; j++)
                        {
                            战场单位 战场单位12 = BD14[i, j];
                            if (战场单位12 != null && 战场单位12.所属玩家INDEX == pc.Index &&
                                 战场单位12.单位模版.种族 == 种族枚举.隐秘者)
                            {
                                ph.费用修正 = -2;
                                break;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
            // Called for every card, including the 正常 ones.
            客户端更新手牌费用(pc, ph);
        }
    }


    /// <summary>
    /// 清算数值
    /// </summary>
    private void 清算统计数字()
    {
        // 清算上一轮死亡数量
        this.本轮死亡数 = 0;
        this.玩家状态[0].上轮死亡数 = this.本轮各方死亡数[0];
        this.本轮各方死亡数[0] = 0;
        this.玩家状态[1].上轮死亡数 = this.本轮各方死亡数[1];
        this.本轮各方死亡数[1] = 0;
        this.本轮各方死亡单位[0] = new List<int>();
        this.本轮各方死亡单位[1] = new List<int>();
        this.玩家状态[0].本轮烧卡 = null;
        this.玩家状态[1].本轮烧卡 = null;
        战场单位[,] BD = this.当前部署;
        int length = BD.GetLength(0);
        int length2 = BD.GetLength(1);
        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < length2; j++)
            {
                战场单位 战场单位 = BD[i, j];
                if (战场单位 != null)
                {
                    战场单位.本轮对生物造成伤害 = 0;
                    战场单位.本轮对敌玩家造成伤害 = 0;
                    战场单位.本轮受到伤害 = 0;
                    战场单位.本轮造成伤害 = 0;
                    战场单位.本轮受到新单位伤害 = 0;
                    战场单位.新进单位 = false;
                    战场单位.本轮伤害过自己的单位.Clear();
                    战场单位.本轮消灭单位数 = 0;
                    战场单位.已触发攻击前异能 = false;
                    战场单位.本轮攻击次数 = 0;
                }
            }
        }
    }
     /// <summary>
     /// 回合开始补给，外部直接调用
     /// </summary>
    public void 回合开始补给()
    {
        this.Logdebug(this.回合数, "回合开始补给");
        this.补给某玩家(this.玩家状态[0]);
        this.补给某玩家(this.玩家状态[1]);
    }

    /// <summary>
    /// 修改手牌的游戏费用，在回合开始前进行
    /// </summary>
    /// <param name="玩家"></param>
    private void 补给某玩家(playBattleData p)
    {
        foreach (手牌 ph in p.CardInHand.Values)
        {
            switch (ph.模板.费用修正)
            {
                // These corrections accumulate. A 每回合减1费 card held through three supplies carries
                // −3.
                case 费用修正类型.每回合减1费:
                    ph.费用修正 -= 1;
                    break;
                case 费用修正类型.每回合加1费:
                    ph.费用修正 += 1;
                    break;
            }
            客户端更新手牌费用(p, ph);
        }
        if (this.回合数 == 0)
        {
            this.抓牌(p.初始手牌数, p);
        }
        else
        {
            if (this.回合数 > 1)
            {
                this.抓牌(1, p, 0);
            }
            this.每轮法力回复(this.回合数, p);
        }
    }
    /// <summary>
    /// Adds random IDs from the opponent's configured Deck to p's hand; the opponent's Deck and
    /// CardInLib are not reduced. The loop stops when p's hand is full or the opponent's CardInLib
    /// is empty. Returns the count of cards passed to 玩家获得特定卡牌.
    /// </summary>
    internal int 从对手牌库抓牌(int 数量, playBattleData p)
    {
        int 实际抓牌数量 = 0;
        playBattleData pc = this.玩家状态[1 - p.Index];
        if (pc.Deck == null || pc.Deck.Count == 0)
        {
            this.Logdebug(pc.名称, "：未配置牌库，无法抓牌");
            return 实际抓牌数量;
        }
        for (int i = 0; i < 数量; i++)
        {
            if (p.CardInHand.Count >= p.最大手牌数)
            {
                this.Logdebug(p.名称, "：手牌上限，无法抓牌");
                this.客户端中心提示("战场提示_手牌上限无法抓牌", new object[]
                {
                        p.名称
                });
                break;
            }
            if (pc.CardInLib.Count == 0)
            {
                this.Logdebug(pc.名称, "：牌库已空无法抓牌");
                this.客户端中心提示("战场提示_无牌可抓", new object[]
                {
                        p.名称
                });
                break;
            }
            实际抓牌数量++;
            // Each pick consumes one value from the shared seeded generator. Adding or removing a
            // draw shifts every later random result in the battle.
            int j = GameCenter.battleSystem.randomFactory.NextInt(pc.Deck.Count);
            this.Logdebug("从对手牌库抓牌  ==  获取随机数 === BattleState == 724  ==  ", j, " == bound == ", pc.Deck.Count, " == seed == ", GameCenter.battleSystem.randomFactory.seed);
            int id = pc.Deck[j];
            this.玩家获得特定卡牌(p, id, 获得卡牌表现枚举.从牌库获得, 0f, false);
        }
        return 实际抓牌数量;
    }

    /// <summary>
    /// 抓牌
    /// </summary>
    /// <param name="数量"></param>
    /// <param name="p"></param>
    /// <returns></returns>
    public int 抓牌(int 数量, playBattleData p, float delay = 0)
    {
        // With no configured deck, the player is prompted and 0 is returned without drawing.
        if (p.Deck == null || p.Deck.Count == 0)
        {
            this.Logdebug(p.名称, "：无牌库配置，无法抓牌");
            this.客户端中心提示("paiku", new object[]
            {
                    p.名称
            });
            return 0;
        }
        int 实际抓牌数量 = 0;
        for (int i = 0; i < 数量; i++)
        {
            //判断是否有手牌数量上限
            if (p.CardInHand.Count >= p.最大手牌数)
            {
                //战斗系统会将抓牌传递到非当前玩家，此时不应该有任何提示
                if (p.playerID != Player.PlayerData.PlayerId)
                {
                   break;
                }

                this.Logdebug(p.名称, "：手牌上限，无法抓牌");
                this.客户端中心提示("战场提示_手牌上限无法抓牌", new object[]
                {
                        p.名称
                });
                break;
            }
            if (p.CardInLib.Count == 0)
            {
                if (p.playerID != Player.PlayerData.PlayerId)
                {
                    break;
                }

                this.Logdebug(p.名称, "：牌库已空无法抓牌");
                this.客户端中心提示("战场提示_无牌可抓", new object[]
                {
                        p.名称
                });
                break;
            }
            实际抓牌数量++;
            // A random draw picks a CardInLib entry and removes it.
            if (p.随机抓牌)
            {
                int j = GameCenter.battleSystem.randomFactory.NextInt(p.CardInLib.Count);
                this.Logdebug("随机抓牌  ==  获取随机数 ==  BattleState  == 755 == ", j, " == bound == ", p.CardInLib.Count, " == seed == ", GameCenter.battleSystem.randomFactory.seed);
                int id = p.CardInLib[j];
                p.CardInLib.RemoveAt(j);
                this.玩家获得特定卡牌(p, id, 获得卡牌表现枚举.从牌库获得, delay, false);

            }
            else
            {

                // The fixed-order path reads Deck through the 固定抓牌顺序 cursor and leaves CardInLib
                // untouched. Example: with a Deck of 20, cursor 20 resets to 0, so the 21st fixed
                // draw repeats the first card.
                if (p.固定抓牌顺序 >= p.Deck.Count)
                {
                    p.固定抓牌顺序 = 0;
                }
                int id = p.Deck[p.固定抓牌顺序];
                p.固定抓牌顺序++;

                this.玩家获得特定卡牌(p, id, 获得卡牌表现枚举.从牌库获得, delay, false);
            }
        }
        return 实际抓牌数量;
    }

    /// <summary>
    ///执行换卡
    /// </summary>
    /// <param name="p"></param>
    /// <param name="guids"></param>
    /// 

    public void 执行换卡(List<int> guids, playBattleData 换卡玩家)
    {
        List<int> CardIDlist = new List<int>();
        if (换卡玩家.是AI)
        {
            return;
        }
        if (guids != null)
        {
            foreach (int guid in guids)
            {
                // An unknown GUID aborts the whole call. Cards already removed stay out, nothing
                // is drawn, and 换牌结束 is not set.
                if (!换卡玩家.CardInHand.ContainsKey(guid))
                {
                    Logdebug("换卡异常  card_guid = ", guid, "  ==== === ", 换卡玩家.名称, "  ====  ",换卡玩家.CardInHand.Keys);
                    return;
                }
                CardIDlist.Add(换卡玩家.CardInHand[guid].ID);
                this.失去卡牌(换卡玩家, guid);
                this.换牌录像处理(换卡玩家,guid);
            }
          
            抓牌(guids.Count, 换卡玩家, 0);
            foreach (int id in CardIDlist)
            {
                换卡玩家.CardInLib.Add(id);
            }
        }
        this.换牌阶段摸牌后同步状态(换卡玩家.Index);
        换卡玩家.换牌结束 = true;
        this.Logdebug("换牌结束 == ", 换卡玩家.名称);
    }

    /// <summary>
    /// Looks for a library card of 传说 rarity; returns the granted card ID or −1.
    /// </summary>
    public int 搜寻传说(playBattleData p, float delay = 0)
    {
        BattleState.搜索条件 sp = (dCard mod) => mod.稀有度 == 卡牌稀有度.传说;

        return 根据条件搜索卡牌(p, delay, sp);

    }
    /// <summary>
    /// Same search, for cards of type 辅助.
    /// </summary>
    public int 搜寻法术(playBattleData p, float delay = 0)
    {
        BattleState.搜索条件 sp = (dCard mod) => mod.类型 == 卡牌类型.辅助;

        return 根据条件搜索卡牌(p, delay, sp);

    }
    /// <summary>
    /// Same search, for cards whose Cost is at least 指定费用.
    /// </summary>
    public int 搜寻至少N费卡牌(playBattleData p, int 指定费用, float delay = 0)
    {
        BattleState.搜索条件 sp = (dCard mod) => mod.Cost >= 指定费用;

        return 根据条件搜索卡牌(p, delay, sp);
    }
    /// <summary>
    /// Grants one random matching card from CardInLib and returns its card ID. Returns −1 when
    /// there is no deck, the hand is full, the library is empty, nothing matches, or 随机抓牌 is off.
    /// IDs with no template are ignored.
    /// </summary>
    private int 根据条件搜索卡牌(playBattleData p, float delay, 搜索条件 sp)
    {
        if (p.Deck == null || p.Deck.Count == 0)
        {
            this.Logdebug(p.名称, "：无牌库配置，无法抓牌");
            this.客户端中心提示("无牌库", new object[]
            {
                    p.名称
            });
            return -1;
        }
        //判断是否有手牌数量上限
        if (p.CardInHand.Count >= p.最大手牌数)
        {
            this.Logdebug(p.名称, "：手牌上限，无法抓牌");
            this.客户端中心提示("战场提示_手牌上限无法抓牌", new object[]
            {
                    p.名称
            });
            return -1;
        }
        if (p.CardInLib.Count == 0)
        {
            this.Logdebug(p.名称, "：牌库已空无法抓牌");
            this.客户端中心提示("战场提示_无牌可抓", new object[]
            {
                    p.名称
            });
            return -1;
        }

        if (p.随机抓牌)
        {
            List<int> list = new List<int>();
            foreach (int id in p.CardInLib)
            {
                dCard mod = DBtools.GetCardMod(id);
                if (mod != null && sp(mod))
                {
                    list.Add(id);
                }
            }
            if (list.Count == 0)
            {
                return -1;
            }
            // The variable holds a card ID, not a position. List.Remove then deletes the first
            // copy of that ID from CardInLib.
            int index = list[GameCenter.battleSystem.randomFactory.NextInt(list.Count)];
            this.Logdebug("根据条件搜索卡牌  ==  获取随机数 == BattleState == 843 == ", index, " == bound == ", list.Count, " == seed == ", GameCenter.battleSystem.randomFactory.seed);
            p.CardInLib.Remove(index);
            this.玩家获得特定卡牌(p, index, 获得卡牌表现枚举.从牌库获得, delay, false);
            return index;
        }
        return -1;
    }

    /// <summary>
    /// 玩家获得特定卡牌
    /// </summary>
    /// <param name="p"></param>
    /// <param name="ID"></param>
    public int 玩家获得特定卡牌(playBattleData p, int ID, 获得卡牌表现枚举 表现方式, float 延迟 = 0, bool 暴露 = false)
    {
        if (p.手牌数 >= p.最大手牌数)
        {
            this.客户端中心提示("战场提示_手牌上限无法抓牌", new object[]
            {
                    p.名称
            });
            return -1;
        }
        int guid = this.卡牌流水号++;
        if (Singleton<BattleGuideController>.Instance != null && Singleton<BattleGuideController>.Instance.IsBattleGuide)
        {
            // During the guide each GUID is one above the counter value, giving 1, 2, 3 instead of
            // 0, 1, 2.
            guid++;
        }
        dCard mod = DBtools.GetCardMod(ID);
        if (mod != null)
        {
            手牌 ph = new 手牌(guid, mod, 暴露);
            p.CardInHand.Add(guid, ph);
            this.Logdebug(p.名称, "：获得卡牌【", mod.Name, "】手牌数=", p.手牌数, "卡牌GUID == ",ph.GUID);
            this.客户端获得卡牌表现(p.Index, ph, 延迟, 表现方式);
            return guid;
        }
        this.Logdebug(p.名称, "：获得卡牌异常ID=", ID);
        return -1;
    }

    /// <summary>
    /// Puts a burned card back under its original GUID, with no hand-limit check. Dictionary.Add
    /// throws if that GUID is already in hand. Returns GUID, or −1 if the ID has no template.
    /// </summary>
    public int 烧卡后返还卡牌(playBattleData p, int ID, int GUID, 获得卡牌表现枚举 表现方式, float 延迟 = 0, bool 暴露 = false)
    {
        dCard mod = DBtools.GetCardMod(ID);
        if (mod != null)
        {
            手牌 ph = new 手牌(GUID, mod, 暴露);
            p.CardInHand.Add(GUID, ph);
            this.Logdebug(p.名称, "：未出拳 烧卡后返还卡牌【", mod.Name, "】手牌数=", p.手牌数, "卡牌GUID == ", ph.GUID);
            this.客户端获得卡牌表现(p.Index, ph, 延迟, 表现方式);
            return GUID;
        }
        this.Logdebug(p.名称, "：未出拳 烧卡后返还卡牌异常 卡牌ID=", ID, "卡牌GUID == ",GUID);
        return -1;
    }

    /// <summary>
    /// 每轮法力回复
    /// </summary>
    /// <param name="玩家"></param>
    /// <param name="玩家"></param>
    public void 每轮法力回复(int 回合数, playBattleData p)
    {
        int 额外 = 0;
        战场单位[,] BD = 当前部署;
        int length = BD.GetLength(0);
        int length2 = BD.GetLength(1);
        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < length2; j++)
            {
                战场单位 战场单位 = BD[i, j];
                if (战场单位 != null)
                {
                    if (战场单位.所属玩家INDEX == p.Index && 战场单位.数据.我方额外法力 != 0 && 战场单位.数据.沉默 <= 0)
                    {
                        额外 += 战场单位.数据.我方额外法力;
                        this.客户端表现额外法力(p.Index, 战场单位.数据.我方额外法力, 战场单位.X, 战场单位.Y);
                    }
                    if (战场单位.所属玩家INDEX != p.Index && 战场单位.数据.敌方额外法力 != 0 && 战场单位.数据.沉默 <= 0)
                    {
                        额外 += 战场单位.数据.敌方额外法力;
                        this.客户端表现额外法力(p.Index, 战场单位.数据.敌方额外法力, 战场单位.X, 战场单位.Y);
                    }
                }
            }
        }
        p.剩余法力 = Math.Max(0, Math.Min(p.最大法力,1 + 回合数) + 额外);

        // In the guide, the value is replaced by ManaInitValue + 回合数 − 1, ignoring the cap and the
        // unit bonuses, although the bonus effects were already shown.
        if (Singleton<BattleGuideController>.Instance != null &&
            Singleton<BattleGuideController>.Instance.IsBattleGuide)
        {
            p.剩余法力 = Singleton<BattleGuideController>.Instance.ManaInitValue + 回合数 -1;
        }
        p.本轮法力 = p.剩余法力;
        p.结束部署 = false;
        this.Logdebug(p.名称, "：回复法力：", p.剩余法力);
        this.客户端恢复法力表现(p.Index, p.剩余法力);
    }

    /// <summary>
    /// Called once for each contributing unit in 每轮法力回复; the base class does nothing.
    /// </summary>
    public virtual void 客户端表现额外法力(int 所属玩家INDEX, int 我方额外法力, int x, int y)
    {
    }

    /// <summary>
    /// 响应对垒开始阶段，执行部署单位和效应，每次顺序执行一步，每步调用返回延迟处理
    /// </summary>
    private IEnumerator 对垒过程()
    {
        if (this.玩家状态[0].本轮烧卡 != null)
        {
            this.客户端表现烧卡(0, this.玩家状态[0].本轮烧卡.ID);
            阶段经过时间 = -1;
            yield return 1;
        }
        if (this.玩家状态[1].本轮烧卡 != null)
        {
            this.客户端表现烧卡(1, this.玩家状态[1].本轮烧卡.ID);
            阶段经过时间 = -1;
            yield return 1;
        }

        // The 1.3-second wait applies only if a unit was deployed. Otherwise the step still
        // yields, with the timer left as it is.
        if (this.实施部署单位())
        {
            阶段经过时间 = -1.3f;
        }
        yield return 1;

        // Spells fire before unit triggers, so their effects enter the queue first. Within the
        // same 结算顺序, earlier entries settle first.
        this.法术触发(单位异能触发时机.法术_登场阶段);
        this.触发(单位异能触发时机.单位_登场阶段);
        bool 有效应 = false;
        // 效应结算 yields only positive durations, and each one becomes the wait before the next step.
        foreach (float f in this.效应结算())
        {
            有效应 = true;
            阶段经过时间 = -f;
            yield return 1;
        }
        if (有效应)
        {
            阶段经过时间 = -0.7f;
            yield return 1;
        }
        if (this.当前阶段 == 游戏阶段.战斗结束阶段)
        {
            yield break;
        }
        this.拳头相撞动画();
        阶段经过时间 = -1f;
        yield return 1;
        // 无论任何一方，执行所有先攻单位，每个y轴处理一遍
        for (int y = 0; y < 3; y++)
        {
            foreach (float f in this.单位行动(y, true))
            {
                阶段经过时间 = -f;
                yield return 1;
            }
            if (this.当前阶段 == 游戏阶段.战斗结束阶段)
            {
                yield break;
            }
        }
        // 再进行非先攻单位处理
        for (int y = 0; y < 3; y++)
        {
            foreach (float f in this.单位行动(y, false))
            {
                阶段经过时间 = -f;
                yield return 1;
            }
            if (this.当前阶段 == 游戏阶段.战斗结束阶段)
            {
                yield break;
            }
        }
        this.法术触发(单位异能触发时机.法术_回合结束);
        this.触发(单位异能触发时机.单位_回合结束);
        有效应 = false;
        foreach (float f in this.效应结算())
        {
            有效应 = true;
            阶段经过时间 = -f;
            yield return 1;
        }
        if (this.触发冰封效果())
        {
            this.客户端中心提示("战场提示_冰封生效阶段提示", new object[]
            {
            });
            阶段经过时间 = -1;
            yield return 1;
        }

        if (有效应)
        {
            阶段经过时间 = -1;
            yield return 1;
        }
        //消去回合结束消失的BUFF
        战场单位[,] BD = this.当前部署;
        int length = BD.GetLength(0);
        int length2 = BD.GetLength(1);
        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < length2; j++)
            {
                战场单位 战场单位 = BD[i, j];
                if (战场单位 == null)
                {
                    continue;
                }
                // FindAll returns a separate list, so 删除BUF can change Buff列表 inside this loop.
                // Each removed buff's effects are unregistered at the unit's cell.
                foreach (UnitBuffMod bufffmod in 战场单位.Buff列表.FindAll((UnitBuffMod x) => x.回合结束消失))
                {
                    战场单位.删除BUF(bufffmod);
                    注册触发事件(bufffmod.添加触发效应, 战场单位.X, 战场单位.Y, 战场单位, false);
                    更新单位显示(战场单位, 0.05f);
                }
            }
        }
        // If settlement above ended the battle, the coroutine stops without moving to 对垒结束阶段.
        if (this.当前阶段 == 游戏阶段.战斗结束阶段)
        {
            yield break;
        }
        this.单位阶段结束处理();
        阶段经过时间 = 0;
        this.当前阶段 = 游戏阶段.对垒结束阶段;
    }

    /// <summary>
    /// 触发冰封效果
    /// </summary>
    /// <returns></returns>
    private bool 触发冰封效果()
    {
        bool result = false;
        战场单位[,] BD = this.当前部署;
        int length = BD.GetLength(0);
        int length2 = BD.GetLength(1);
        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < length2; j++)
            {
                战场单位 战场单位 = BD[i, j];
                if (战场单位 != null && this.格子状态[战场单位.X, 战场单位.Y] != 格子状态枚举.正常)
                {
                    result = true;
                    if (战场单位.单位模版.种族 == 种族枚举.冬神使徒)
                    {
                        战场单位.添加BUF(DBtools.GetBuffMod(200000101));
                        this.客户端表现对目标特效(0, "buf_B", 战场单位.X, 战场单位.Y, 战场单位.X, 战场单位.Y, 0.4f);
                    }
                    else
                    {
                        战场单位.添加BUF(DBtools.GetBuffMod(200000100));
                        this.客户端表现对目标特效(0, "nef_B", 战场单位.X, 战场单位.Y, 战场单位.X, 战场单位.Y, 0.4f);
                    }
                    this.更新单位显示(战场单位, 0.8f);
                }
            }
        }
        return result;
    }
    /// <summary>
    /// 操作单位的BUFF，包括触发效应的注册
    /// </summary>
    /// <param name="mod"></param>
    /// <param name="ut"></param>
    public void 操作BUFF(战场单位 ut, UnitBuffMod buf, float 结算延迟)
    {
        if (buf == null)
        {
            return;
        }
        ut.添加BUF(buf);
        this.注册触发事件(buf.添加触发效应, ut.X, ut.Y, ut, true);
        if (ut.数据.沉默 > 0)
        {
            this.失去协战BUFF(ut, true, 结算延迟);
        }
        this.Logdebug(ut.单位模版.Name, "+BUFF", buf.ID, ":", buf.说明, "=", ut.数据.攻击, "/", ut.数据.生命);

        if (ut.数据.攻击 > this.本次单位最高攻击力[ut.所属玩家INDEX])
        {
            this.本次单位最高攻击力[ut.所属玩家INDEX] = ut.数据.攻击;
        }
        if (ut.数据.生命 > this.本次单位最高生命[ut.所属玩家INDEX])
        {
            this.本次单位最高生命[ut.所属玩家INDEX] = ut.数据.生命;
        }
        this.更新单位显示(ut, 结算延迟);
    }

    /// <summary>
    /// 部署战场单位
    /// </summary>
    /// <returns></returns>
    protected bool 实施部署单位()
    {
        bool flag = false;
        flag |= this.实施部署某玩家单位(this.玩家状态[0]);
        flag |= this.实施部署某玩家单位(this.玩家状态[1]);
        return flag;
    }

    /// <summary>
    /// 某玩家部署战场单位
    /// </summary>
    /// <param name="bf"></param>
    /// <returns></returns>
    private bool 实施部署某玩家单位(playBattleData 玩家u)
    {
        bool result = false;
        玩家u.本轮使用生物牌数 = 0;
        玩家u.本轮施法数 = 0;

        for (int 方案INDEX = 0; 方案INDEX < 玩家u.本轮部署方案.Count; 方案INDEX++)
        {
            卡牌使用方案 方案 = 玩家u.本轮部署方案[方案INDEX];

            this.失去卡牌(玩家u, 方案.卡牌guID);
            if (方案.单位类型)
            {
                result = true;
                玩家u.本轮使用生物牌数++;
                this.生成战场单位(方案.卡牌ID, 方案.位置X, 方案.位置Y, 0);
            }
            else
            {
                玩家u.本轮施法数++;
            }
        }
        // Unit plans are dropped here, so 法术触发 only ever sees spell plans.
        玩家u.本轮部署方案.RemoveAll((卡牌使用方案 x) => x.单位类型);
        return result;
    }
    public virtual void 弃牌提示(int PCindex, float delay, dCard 相关卡牌)
    {
    }
    /// <summary>
    /// Discards one random hand card and returns true, or returns false on an empty hand. The GUIDs
    /// are sorted ascending before the pick, so the chosen card depends only on the set of GUIDs
    /// and the random value, not on the dictionary's enumeration order.
    /// </summary>
    public bool 随机失去卡牌(playBattleData 玩家u , float 延迟)
    {
        if (玩家u.手牌数 == 0)
        {
            this.Logdebug(玩家u.名称, "：没有手牌，无法弃牌");
            return false;
        }
        List<int> indexlist = new List<int>();
        foreach (int guid in 玩家u.CardInHand.Keys)
        {
            indexlist.Add(guid);
            this.Logdebug("随机弃牌  ==  放入待弃牌GUI  == 1132 == 值", guid, " == seed == ", GameCenter.battleSystem.randomFactory.seed);
        }

        //预想中的1234序列
        indexlist.Sort((a,b) => {
             if (a >= b)
            {
                return 1;
            }
            else if (a < b)
            {
                return -1;
            }
            else
            {
                return 0;
            }

        });
        int index = GameCenter.battleSystem.randomFactory.NextInt(indexlist.Count);
        this.Logdebug("随机弃牌  ==  获取随机数 == BattleState == 1136 == ", index, " == bound == ", indexlist.Count, " == seed == ", GameCenter.battleSystem.randomFactory.seed);
        int gui = indexlist[index];
        for(int i = 0; i < indexlist.Count; i++)
        {
            this.Logdebug("随机弃牌  ==  indexlist内容  == 1139 == 值", indexlist[i], " == 下标 == ", i, " == seed == ", GameCenter.battleSystem.randomFactory.seed);

        }
        this.Logdebug("随机弃牌  ==  弃牌GUID == BattleState == 1140 == ", gui, " == bound == ", indexlist.Count, " == seed == ", GameCenter.battleSystem.randomFactory.seed);

        // The hint reads the card's template before 失去卡牌 removes the card from hand.
        this.弃牌提示(玩家u.Index, 延迟, 玩家u.CardInHand[gui].模板);
        this.失去卡牌(玩家u, gui,失去卡牌表现枚举.被弃掉,延迟);
        return true;
    }
    /// <summary>
    /// 随机失去卡牌 passes 被弃掉; 正常 is the default of 失去卡牌.
    /// </summary>
    public enum 失去卡牌表现枚举
    {
        正常,
        被弃掉,
        瞬间
    }

    /// <summary>
    /// 失去卡牌
    /// </summary>
    /// <param name="玩家u"></param>
    /// <param name="GUID"></param>
    public void 失去卡牌(playBattleData 玩家u, int GUID, 失去卡牌表现枚举 表现方式 = 失去卡牌表现枚举.正常, float 延迟 = 0)
    {

        if (玩家u.手牌数 == 0)
        {
            return;
        }
        if (玩家u.CardInHand.ContainsKey(GUID))
        {
            this.Logdebug(玩家u.名称, "：失去卡牌【", 玩家u.CardInHand[GUID].模板.Name, "】，剩余手牌=", 玩家u.手牌数);
        }
        else
        {
            return;
        }

        玩家u.CardInHand.Remove(GUID);
        失去手牌客户端表现(玩家u, GUID,表现方式, 延迟);
    }

    public virtual void 失去手牌客户端表现(playBattleData 玩家u, int GUID, 失去卡牌表现枚举 表现方式, float 延迟)
    {

    }

    /// <summary>
    /// 法术触发的能力
    /// </summary>
    private void 法术触发(单位异能触发时机 type)
    {
        for (int i = 0; i < 2; i++)
        {
            playBattleData 玩家u = this.玩家状态[i];
            for (int j = 0; j < 玩家u.本轮部署方案.Count; j++)
            {
                卡牌使用方案 卡牌使用方案 = 玩家u.本轮部署方案[j];
                if (卡牌使用方案 != null)
                {
                    if (卡牌使用方案.单位类型)
                    {
                        continue;
                    }
                    // Every non-unit plan is expected to resolve to a dCard_Other template.
                    dCard_Other co = DBtools.GetCardMod(卡牌使用方案.卡牌ID) as dCard_Other;
                    if ((type == 单位异能触发时机.法术_登场阶段) == !co.回合结束结算)
                    {
                        this.触发效应(玩家u, co.效应1, 卡牌使用方案.位置X, 卡牌使用方案.位置Y, co);
                        this.触发效应(玩家u, co.效应2, 卡牌使用方案.位置X, 卡牌使用方案.位置Y, co);
                        if (this.有多重施法(玩家u))
                        {
                            this.触发效应(玩家u, co.效应1, 卡牌使用方案.位置X, 卡牌使用方案.位置Y, co);
                            this.触发效应(玩家u, co.效应2, 卡牌使用方案.位置X, 卡牌使用方案.位置Y, co);
                        }

                        // The first own unit with 法术使用后回手 becomes the subject of a generated event
                        // that gives the spell card back.
                        战场单位 战场单位 = 寻找法术释放后回手单位(玩家u);
                        if (战场单位 != null)
                        {
                            EventMod eventMod = 根据法术卡牌生成回手效应(co);
                            TriggeredEvent te = new TriggeredEvent(eventMod, 卡牌使用方案.位置X, 卡牌使用方案.位置Y, 玩家u, co, 战场单位);
                            this.Logdebug("触发法术释放后回手");
                            this.已触发效应加入(te);
                        }
                        foreach (手牌 ph in 玩家u.CardInHand.Values)
                        {
                            费用修正类型 费用修正;
                            if ((费用修正 = ph.模板.费用修正) == 费用修正类型.每结算一次法术减1费)
                            {
                                ph.费用修正--;
                            }
                            this.客户端更新手牌费用(玩家u, ph);
                        }
                        // Fired plans are nulled rather than removed, so indices stay valid during
                        // the loop. The nulls are removed after that player's pass.
                        玩家u.本轮部署方案[j] = null;
                        this.Logdebug(new object[]
                        {
                            玩家u.名称,
                            type,
                            "，触发：",
                            co.Name
                        });
                    }
                }
            }
            玩家u.本轮部署方案.RemoveAll((卡牌使用方案 x) => x == null);
        }
    }

    /// <summary>
    /// Builds an event whose passing branch gives the caster the spell card (参数 = card ID) with no
    /// prompt and a 0.5-second duration. Its 结算顺序 copies that of 效应1, or of 效应2 when 效应1 is empty,
    /// so it sorts with the spell's own effect.
    /// </summary>
    private EventMod 根据法术卡牌生成回手效应(dCard_Other co)
    {
        EventMod eventMod = new EventMod();
        int num = 99;//保证最后结算
        if (!string.IsNullOrEmpty(co.效应1))
        {
            EventMod eventMod2 = DBtools.GetEventMod(co.效应1);
            num = eventMod2.结算顺序;
        }
        else if (!string.IsNullOrEmpty(co.效应2))
        {
            EventMod eventMod3 = DBtools.GetEventMod(co.效应2);
            num = eventMod3.结算顺序;
        }
        eventMod.结算顺序 = num;
        eventMod.条件 = 效应条件.无;
        eventMod.符合条件效应 = new 效应数据();
        eventMod.符合条件效应.无触发提示 = true;
        eventMod.符合条件效应.参数 = co.ID;
        eventMod.符合条件效应.效应时长 = 0.5f;
        eventMod.符合条件效应.效果 = 效应类型.自己获得固定卡牌;
        eventMod.符合条件效应.数据类型 = 效果数据.固定数值;
        eventMod.不符条件效应 = new 效应数据();
        eventMod.不符条件效应.效果 = 效应类型.无;
        return eventMod;
    }

    /// <summary>
    /// Returns the first unit on the player's side, scanning x then y, with 法术使用后回手 &gt; 0, or null
    /// if there is none.
    /// </summary>
    private 战场单位 寻找法术释放后回手单位(playBattleData 玩家u)
    {
        foreach (战场单位 战场单位 in this.遍历某方单位(玩家u.Index))
        {
            if (战场单位.数据.法术使用后回手 > 0)
            {
                return 战场单位;
            }
        }
        return null;
    }

    /// <summary>
    /// True if the player has any unsilenced unit with 双重施法 &gt; 0. Several such units still give
    /// only one extra firing.
    /// </summary>
    private bool 有多重施法(playBattleData 玩家u)
    {
        战场单位[,] BD = this.当前部署;
        int length = BD.GetLength(0);
        int length2 = BD.GetLength(1);
        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < length2; j++)
            {
                战场单位 战场单位 = BD[i, j];
                if (战场单位 != null && 战场单位.数据.双重施法 > 0 && 战场单位.数据.沉默 <= 0 && 战场单位.所属玩家INDEX == 玩家u.Index)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 玩家打出法术后触发效应
    /// </summary>
    /// <param name="玩家u"></param>
    /// <param name="效应模版名"></param>
    /// <param name="X"></param>
    /// <param name="Y"></param>
    private void 触发效应(playBattleData 玩家u, string 效应模版名, int X, int Y, dCard co = null)
    {
        if (string.IsNullOrEmpty(效应模版名))
        {
            return;
        }
        EventMod eventMod = DBtools.GetEventMod(效应模版名);
        if (eventMod == null)
        {
            return;
        }
        TriggeredEvent te = new TriggeredEvent(eventMod, X, Y, 玩家u, co, co.类型 == default(卡牌类型) ? this.当前部署[X, Y] : null);
        this.Logdebug(new object[]
        {
            co.Name,
            "(x",
            X,
            "y",
            Y,
            ")，触发异能：",
            eventMod.名称
        });
        this.已触发效应加入(te);
    }

    /// <summary>
    /// 负责将触发效应放到最合适的位置，以符合结算顺序
    /// </summary>
    /// <param name="te"></param>
    private void 已触发效应加入(TriggeredEvent te)
    {
        if (this.已触发效应.Count == 0)
        {
            this.已触发效应.Add(te);
            return;
        }
        int num = this.已触发效应.FindIndex((TriggeredEvent x) => x.Mod.结算顺序 >= te.Mod.结算顺序);
        if (num >= 0)
        {
            this.已触发效应.Insert(num, te);
        }
        else
        {
            this.已触发效应.Add(te);
        }
    }

    /// <summary>
    /// 触发能力
    /// </summary>
    /// <param name="玩家u"></param>
    private void 触发(单位异能触发时机 type)
    {
        战场单位[,] BD = this.当前部署;
        int length = BD.GetLength(0);
        int length2 = BD.GetLength(1);
        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < length2; j++)
            {
                战场单位 战场单位 = BD[i, j];
                if (战场单位 != null)
                {
                    this.个体单位触发异能(战场单位, type);
                }
            }
        }
    }

    /// <summary>
    /// 效应结算
    /// </summary>
    private IEnumerable<float> 效应结算()
    {
        if (this.单位死亡结算())
        {
            yield return 0.5f;
        }
        // Once the game is decided, the remaining queue is left unsettled.
        if (this.游戏胜负结算())
        {
            yield break;
        }
        while (this.已触发效应.Count > 0)
        {
            TriggeredEvent tee = this.已触发效应[this.已触发效应.Count - 1];
            int 当前顺序 = tee.Mod.结算顺序;
            //找出所有的同优先级的触发效应
            List<TriggeredEvent> tl = new List<TriggeredEvent>();
            for (int j = this.已触发效应.Count - 1; j >= 0; j--)
            {
                TriggeredEvent te = this.已触发效应[j];
                if (te.Mod.结算顺序 == 当前顺序)
                {
                    // Every entry in the group captures its data before any of them settles, so
                    // effects of equal order all see the same starting state.
                    te.记录触发时数据(this);
                    tl.Add(te);
                }
                else
                {
                    break;
                }
            }

            //每次只进行同优先级的触发效应的结算，从末尾向前结算
            foreach (TriggeredEvent te in tl)
            {
                float chatime = this.结算效应(te);
                this.已触发效应.Remove(te);
                if (chatime > 0)
                    yield return chatime;
            }
            //若刚结算完已触发效应中有死亡单位和结束游戏的情况，先进行结算操作
            if (this.已触发效应.Count <= 0)
            {
                if (this.单位死亡结算())
                {
                    yield return 0.5f;
                }
                if (this.游戏胜负结算())
                {
                    yield break;
                }
            }
        }
    }
    /// <summary>
    /// 结算效应
    /// </summary>
    /// <param name="te"></param>
    private float 结算效应(TriggeredEvent te)
    {
        if (te.主体单位 != null)
        {
            te.触发坐标X = te.主体单位.X;
            te.触发坐标Y = te.主体单位.Y;
        }
        else
        {
            te.主体单位 = this.当前部署[te.触发坐标X, te.触发坐标Y];
        }
        if (te.符合条件(this))
        {
            float dt = te.根据效果类型结算(this, te.Mod.符合条件效应, te.触发时参数_符合, te);
            // Effects from support cards show the spell prompt for at least 1 second, unless the
            // branch sets 无触发提示.
            if (te.相关卡牌 != null && te.相关卡牌.类型 == 卡牌类型.辅助 && !te.Mod.符合条件效应.无触发提示)
            {
                if (dt <= 0) dt = 1;//至少必须显示一帧以上
                this.客户端提示使用法术(te.相关卡牌, te.OwenPlayer, te.触发坐标X, te.触发坐标Y, dt);
            }
            return dt;
        }
        else
        {
            float dt = te.根据效果类型结算(this, te.Mod.不符条件效应, te.触发时参数_不符, te);
            if (te.相关卡牌 != null && te.相关卡牌.类型 == 卡牌类型.辅助 && !te.Mod.不符条件效应.无触发提示)
            {
                if (dt <= 0) dt = 1;//至少必须显示一帧以上
                this.客户端提示使用法术(te.相关卡牌, te.OwenPlayer, te.触发坐标X, te.触发坐标Y, dt);
            }
            return dt;
        }
    }
    
    /// <summary>
    /// 单位行动
    /// </summary>
    /// <param name="y"></param>
    /// <param name="先攻"></param>
    protected IEnumerable<float> 单位行动(int y, bool 先攻 = false)
    {
        int 左方最前排 = 2;
        int 右方最前排 = 3;
        while (true)
        {
            战场单位 左方最前排单位 = null;
            战场单位 右方最前排单位 = null;
            // The column cursors are passed by ref and persist across passes. They only ever move
            // toward the back, so a cell behind a cursor is not visited again in this row.
            this.找出最前排单位(y, 先攻, ref 右方最前排, ref 右方最前排单位, 5, 1);
            this.找出最前排单位(y, 先攻, ref 左方最前排, ref 左方最前排单位, 0, -1);
            if (左方最前排单位 == null && 右方最前排单位 == null)
            {
                yield break;
            }
            if (右方最前排单位 != null && !右方最前排单位.已触发攻击前异能)
            {
                this.个体单位触发异能(右方最前排单位, 单位异能触发时机.单位_攻击前);
                右方最前排单位.已触发攻击前异能 = true;
            }
            if (左方最前排单位 != null && !左方最前排单位.已触发攻击前异能)
            {
                this.个体单位触发异能(左方最前排单位, 单位异能触发时机.单位_攻击前);
                左方最前排单位.已触发攻击前异能 = true;
            }
            bool 有效应结算 = false;
            //左右攻击，如果有触发效应，稍后再继续
            foreach (float f in this.效应结算())
            {
                有效应结算 = true;
                yield return f;
            }
            if (this.当前阶段 == 游戏阶段.战斗结束阶段)
            {
                yield break;
            }
            if (有效应结算)
            {
                continue;
            }
            // Example: with 额外攻击次数 1, the first attack leaves 本轮攻击次数 at 1, the cursor stays, and
            // the same unit is found again. After the second attack the count 2 exceeds 1 and the
            // cursor moves back.
            if (右方最前排单位 != null)
            {
                右方最前排单位.本轮攻击次数++;
                if (右方最前排单位.本轮攻击次数 > 右方最前排单位.数据.额外攻击次数)
                {
                    右方最前排++;
                }
            }
            if (左方最前排单位 != null)
            {
                左方最前排单位.本轮攻击次数++;
                if (左方最前排单位.本轮攻击次数 > 左方最前排单位.数据.额外攻击次数)
                {
                    左方最前排--;
                }
            }
            while (攻击前教学中(右方最前排单位, 左方最前排单位))
            {
                yield return 0f;// 传一个非负数，否则不会传递到外层外理。
            }
            this.个体单位攻击(右方最前排单位);
            // 表现：显示头顶提示先攻
            if (先攻 && 右方最前排单位 != null && 右方最前排单位.本轮攻击次数 == 1)
            {
                this.客户端提示单位静止异能(右方最前排单位.X, 右方最前排单位.Y, "头顶提示_先攻", 0f, new object[0]);
            }
            this.个体单位攻击(左方最前排单位);
            if (先攻 && 左方最前排单位 != null && 左方最前排单位.本轮攻击次数 == 1)
            {
                this.客户端提示单位静止异能(左方最前排单位.X, 左方最前排单位.Y, "头顶提示_先攻", 0f, new object[0]);
            }
            // Both strikes are shown before any death is settled.
            yield return this.单位动画时间;
            //左右攻击，如果有单方死亡、误导，稍后再继续
            foreach (float f in this.效应结算())
            {
                yield return f;
            }
            if (this.当前阶段 == 游戏阶段.战斗结束阶段)
            {
                yield break;
            }
            this.个体单位触发异能(右方最前排单位, 单位异能触发时机.单位_攻击后);
            this.个体单位触发异能(左方最前排单位, 单位异能触发时机.单位_攻击后);
            //左右攻击后触发的效果
            foreach (float f in this.效应结算())
            {
                yield return f;
            }
            if (this.当前阶段 == 游戏阶段.战斗结束阶段)
            {
                yield break;
            }
        }
    }

    public virtual void 表现异能产生卡牌(Vect 触发格,int ID, float 延迟)
    {
    }
    /// <summary>
    /// Returns false in the base class. While an override returns true, 单位行动 keeps yielding 0 and
    /// holds the attack.
    /// </summary>
    protected virtual bool 攻击前教学中(战场单位 右方最前排单位,战场单位 左方最前排单位)
    {
        return false;
    }

    /// <summary>
    /// Walks 最前排X in steps of add until it passes max, and stores the first unit found that is not
    /// a guard and has attack &gt; 0. In the first-strike pass the unit must have 先攻. In the later
    /// pass, units without 先攻 qualify, and a 先攻 unit qualifies only if it has not attacked this
    /// round. If none is found, 最前排单位 stays null. Multiplying by add lets one comparison serve both
    /// directions: with add −1 and max 0, the loop stops once X &lt; 0.
    /// </summary>
    private void 找出最前排单位(int y, bool 先攻, ref int 最前排X, ref 战场单位 最前排单位, int max, int add)
    {
        for (; ; )
        {
            int num = 最前排X * add;
            int num2 = max * add;
            if (num > num2)
            {
                break;
            }
            战场单位 战场单位 = this.当前部署[最前排X, y];
            if (战场单位 != null && 战场单位.数据.守军 <= 0 && 战场单位.数据.攻击 > 0)
            {
                if (先攻)
                {
                    if (战场单位.数据.先攻 > 0)
                    {
                        最前排单位 = 战场单位;
                        break;
                    }
                }
                else if (战场单位.数据.先攻 == 0 || 战场单位.本轮攻击次数 == 0)
                // 非先攻，且不是只攻击一次的单位
                {
                    最前排单位 = 战场单位;
                    break;
                }
            }
            最前排X = 最前排X + add;
        }
    }

    /// <summary>
    /// Moves a unit to a given cell. The exit is silent, and effects are unregistered at the old
    /// cell and re-registered at the new one. Buff effects come back through the 新单位 = false path
    /// of 单位入场. Always returns true.
    /// </summary>
    internal bool 转移单位(战场单位 ut, playBattleData owenPlayer, float 延迟, int 转移位置X, int 转移位置Y)
    {
        this.Logdebug(ut.单位模版.Name, " 转移单位");
        this.心灵操控表现(ut, 转移位置X, 转移位置Y, 延迟);
        this.单位离场(ut, 单位离场表现枚举.瞬间消失);
        this.单位入场(ut, 转移位置X, 转移位置Y, false);
        return true;
    }

    /// <summary>
    /// Moves an opposing unit to the free cell that 寻找对应空格 finds for its position. Returns false if
    /// the unit already belongs to owenPlayer or no cell is free.
    /// </summary>
    internal bool 心灵操控单位(战场单位 ut, playBattleData owenPlayer, float 延迟)
    {
        if (ut.所属玩家INDEX == owenPlayer.Index)
        {
            return false;
        }
        Vect vect = this.寻找对应空格(ut.X, ut.Y);
        if (vect == null)
        {
            return false;
        }
        this.Logdebug(ut.单位模版.Name, " 被操控");
        this.心灵操控表现(ut, vect.X, vect.Y, 延迟);
        this.单位离场(ut, 单位离场表现枚举.无, 延迟);
        this.单位入场(ut, vect.X, vect.Y, false);
        return true;
    }

    /// <summary>
    /// Places a unit at (X, Y), counts it for its owner and registers its template effects there. A
    /// new unit gets its template's 自带BUFF through 操作BUFF; a unit re-entering after a move
    /// re-registers the effects of the buffs it kept. 协战 bonuses are then applied for the unit and
    /// its neighbours.
    /// </summary>
    private void 单位入场(战场单位 ut, int X, int Y, bool 新单位 = false)
    {
        // Clearing 已离场 lets a later 单位离场 process this unit again.
        ut.已离场 = false;
        ut.X = X;
        ut.Y = Y;
        this.当前部署[X, Y] = ut;
        // Paired with the decrement in 单位离场. A move calls both, so the count is unchanged while
        // the owner index stays the same.
        this.玩家状态[ut.所属玩家INDEX].生物数++;
        this.注册触发事件(ut.单位模版.绑定触发效应, X, Y, ut, true);
        this.Logdebug(new object[]
        {
            ut.单位模版.Name,
            "(x",
            ut.X,
            "y",
            ut.Y,
            ") 进场"
        });


        if (新单位)
        {
            if (ut.单位模版.自带BUFF > 0)
            {
                this.操作BUFF(ut, DBtools.GetBuffMod(ut.单位模版.自带BUFF), 0.1f);
            }
        }
        else
        {
            for (int i = 0; i < ut.Buff列表.Count; i++)
            {
                this.注册触发事件(ut.Buff列表[i].添加触发效应, ut.X, ut.Y, ut, true);
            }
        }
        this.引发协战(ut);
    }

    /// <summary>
    /// Each unsilenced neighbour with 协战 gains its 协战 value once for the newcomer. An unsilenced
    /// newcomer with 协战 gains its value times the number of occupied neighbours. Example: 协战 2 with
    /// three neighbours adds 6 attack and 6 to 协战数.
    /// </summary>
    private void 引发协战(战场单位 ut)
    {
        foreach (Vect vect in this.迭代相邻格(ut.X, ut.Y))
        {
            战场单位 战场单位 = this.当前部署[vect.X, vect.Y];
            if (战场单位 != null && 战场单位.数据.协战 > 0 && 战场单位.数据.沉默 <= 0)
            {
                this.Logdebug(new object[]
                {
                    "引发相邻单位协战 x",
                    vect.X,
                    " y",
                    vect.Y,
                    " =",
                    战场单位.单位模版.Name
                });
                this.添加协战BUFF(战场单位, 1);
            }
        }
        if (ut.数据.协战 > 0 && ut.数据.沉默 <= 0)
        {
            int num = this.计算相邻单位数(ut.X, ut.Y);
            if (num > 0)
            {
                this.Logdebug(new object[]
                {
                    "引发自身协战",
                    num
                });
                this.添加协战BUFF(ut, num);
            }
        }
    }

    /// <summary>
    /// Counts the occupied cells among those yielded by 迭代相邻格.
    /// </summary>
    private int 计算相邻单位数(int x, int y)
    {
        int num = 0;
        foreach (Vect vect in this.迭代相邻格(x, y))
        {
            if (this.当前部署[vect.X, vect.Y] != null)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Yields the orthogonal neighbours that lie on the same side. Along x these are x ± 1 within
    /// 0–2 or within 3–5, so the front cells x 2 and x 3 are not adjacent to each other. Example:
    /// (4, 0) yields (3, 0), (5, 0) and (4, 1).
    /// </summary>
    private IEnumerable<Vect> 迭代相邻格(int x, int y)
    {
        if (x == 1 || x == 0)
        {
            yield return new Vect(x + 1, y);
        }
        else if (x == 5 || x == 4)
        {
            yield return new Vect(x - 1, y);
        }
        if (x == 1 || x == 2)
        {
            yield return new Vect(x - 1, y);
        }
        else if (x == 3 || x == 4)
        {
            yield return new Vect(x + 1, y);
        }
        if (y != 0)
        {
            yield return new Vect(x, y - 1);
        }
        if (y != 2)
        {
            yield return new Vect(x, y + 1);
        }
        yield break;
    }

    /// <summary>
    /// With 所有 set, all accumulated 协战 attack is removed and 协战数 is zeroed. Otherwise one
    /// neighbour's worth, the unit's current 协战 value, is removed. Example: 协战 2 with 协战数 6 drops
    /// to 4 when one neighbour leaves.
    /// </summary>
    private void 失去协战BUFF(战场单位 nu, bool 所有 = false, float delay = 0)
    {
        if (所有)
        {
            nu.数据.攻击 -= nu.协战数;
            nu.协战数 = 0;
        }
        else
        {
            nu.数据.攻击 -= nu.数据.协战;
            nu.协战数 -= nu.数据.协战;
        }
        this.更新单位显示(nu, delay);
    }

    /// <summary>
    /// Adds 协战 × num to both 协战数 and attack, so a later removal can subtract the same amount.
    /// </summary>
    private void 添加协战BUFF(战场单位 ut, int num = 1)
    {
        ut.协战数 += ut.数据.协战 * num;
        ut.数据.攻击 += ut.数据.协战 * num;
        this.客户端表现对目标特效(ut.所属玩家INDEX, "xiezhan", ut.X, ut.Y, ut.X, ut.Y, 0f);
        this.更新单位显示(ut, 0f);
    }

    /// <summary>
    /// Looks for a free cell on the other side. It tries the mirror cell (5 − x, y) first, then
    /// each offset of 查询位置顺序 in order around it. Positive x offsets move toward the middle of the
    /// board, and candidates must stay on the mirror cell's side and inside the grid. Example: (1,
    /// 1) mirrors to (4, 1); if that is taken, (3, 1) is tried next, then (5, 1). Returns null when
    /// every candidate is occupied.
    /// </summary>
    private Vect 寻找对应空格(int x, int y)
    {
        Vect vect = new Vect(5 - x, y);
        if (this.当前部署[vect.X, vect.Y] == null)
        {
            return vect;
        }
        foreach (Vect vect2 in this.查询位置顺序)
        {
            int num = vect.Y + vect2.Y;
            if (num <= 2 && num >= 0)
            {
                int num2 = (vect.X <= 2) ? (vect.X + vect2.X) : (vect.X - vect2.X);
                if (num2 >= 0 && num2 <= 5)
                {
                    if (vect.X <= 2 || num2 >= 3)
                    {
                        if (vect.X >= 3 || num2 <= 2)
                        {
                            if (this.当前部署[num2, num] == null)
                            {
                                return new Vect(num2, num);
                            }
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 单个战场单位触发异能
    /// </summary>
    /// <param name="玩家u"></param>
    /// <param name="y"></param>
    public void 个体单位触发异能(战场单位 atker, 单位异能触发时机 type)
    {
        // 单位死亡 calls this for 单位_死亡 before 单位离场, because a unit that is no longer in 当前部署 is
        // skipped here.
        if (atker == null || this.当前部署[atker.X, atker.Y] == null)
        {
            return;
        }
        if (atker.数据.沉默 > 0)
        {
            return;
        }
        if (atker.数据.传承 > 0 && type == 单位异能触发时机.单位_死亡)
        {
            效应数据 符合条件效应 = new 效应数据
            {
                阵营 = 影响阵营.我方,
                范围 = 效应范围.十字,
                参数 = atker.数据.传承,
                数据类型 = 效果数据.固定数值,
                效应时长 = 2.1f,
                结算点延迟 = 1.0f,
                效果 = 效应类型.传承,
                方式 = 范围使用方式.范围内随机1,
                特效播放方式 = 特效播放方式枚举.每个目标格播放一次
            };
            EventMod Mod = new EventMod
            {
                名称 = "传承",
                一次性 = false,
                说明文本 = "异能提示_传承",
                说明参数 = atker.数据.传承,
                条件 = 效应条件.无,
                结算顺序 = 15,
                符合条件效应 = 符合条件效应,
                不符条件效应 = new 效应数据
                {
                    效果 = 效应类型.无,
                    数据类型 = 效果数据.固定数值
                }
            };
            TriggeredEvent te = new TriggeredEvent(Mod, atker.X, atker.Y, this.玩家状态[atker.所属玩家INDEX], atker.单位模版, atker);
            this.Logdebug(atker.单位模版.Name,"x",atker.X,"y",atker.Y,"  触发传承");
            this.已触发效应加入(te);
        }
        List<触发效应关系> l = this.触发效应容器容器表[atker.X, atker.Y].Dic[type];
        if (l.Count == 0)
        {
            return;
        }
        for (int i = 0; i < l.Count; i++)
        {
            触发效应关系 _触发效应关系 = l[i];//注册效应绑定触发
            // A one-shot effect fires once per registering unit, tracked by name in that unit's
            // 已触发效应 list. If there is no owning unit, it fires every time.
            if (_触发效应关系.mod.一次性 && _触发效应关系.所属 != null)
            {
                if (_触发效应关系.所属.已触发效应.Contains(_触发效应关系.mod.名称))
                {
                    continue;
                }
                _触发效应关系.所属.已触发效应.Add(_触发效应关系.mod.名称);
            }
            this.触发效应(this.玩家状态[atker.所属玩家INDEX], l[i].mod.名称, atker.X, atker.Y, atker.单位模版);
        }
    }

    /// <summary>
    /// Respawns up to 数量 random units that died this round on side Index, all at (X, Y). Each
    /// picked ID is removed from that side's list, so it cannot come back twice. A negative Index
    /// uses an empty list and returns 0.
    /// </summary>
    internal int 复活本轮死亡单位(int 数量, int Index, float 结算点延迟, int X, int Y)
    {
        int num = 0;
        List<int> list = new List<int>();
        if (Index >= 0)
        {
            list = this.本轮各方死亡单位[Index];
        }
        for (int i = 0; i < 数量; i++)
        {
            if (list.Count == 0)
            {
                return num;
            }
            // Each revived unit consumes one value from the shared generator.
            int index = GameCenter.battleSystem.randomFactory.NextInt(list.Count);
            this.Logdebug("复活本轮死亡单位  ==  获取随机数 == BattleState == 1674 == ", index, " == bound == ", list.Count, " == seed == ", GameCenter.battleSystem.randomFactory.seed);
            this.生成战场单位(list[index], X, Y, 结算点延迟, false);
            list.RemoveAt(index);
            num++;
        }
        return num;
    }

    /// <summary>
    /// Swaps attack and life, keeping the new life at least 1. Example: 0/4 becomes 4/1.
    /// </summary>
    internal void 单位切换攻防(战场单位 ut, float 结算延迟)
    {
        int i = ut.数据.生命;
        ut.数据.生命 = Math.Max(1, ut.数据.攻击);
        ut.数据.攻击 = i;
        this.Logdebug(ut.单位模版.Name, "  切换攻防=", ut.数据.攻击, "/", ut.数据.生命);
        this.更新单位显示(ut, 结算延迟);
    }

    /// <summary>
    /// 个体单位攻击行为
    /// </summary>
    protected void 个体单位攻击(战场单位 atker)
    {
        if (atker == null || this.当前部署[atker.X, atker.Y] == null)
        {
            return;
        }
        if (atker.数据.守军 > 0 || atker.数据.攻击 <= 0)
        {
            return;
        }
        List<战场单位> list = new List<战场单位>();
        if (atker.数据.穿透 <= 0)
        {
            if (atker.X < 3)
            {
                for (int i = 3; i < 6; i++)
                {
                    战场单位 战场单位 = this.当前部署[i, atker.Y];
                    if (战场单位 != null && 战场单位.数据.虚体 <= 0)
                    {
                        list.Add(战场单位);
                    }
                }
            }
            else
            {
                for (int i = 2; i >= 0; i--)
                {
                    战场单位 战场单位2 = this.当前部署[i, atker.Y];
                    if (战场单位2 != null && 战场单位2.数据.虚体 <= 0)
                    {
                        list.Add(战场单位2);
                    }
                }
            }
        }
        else
        {
            this.客户端提示单位静止异能(atker.X, atker.Y, "头顶提示_穿透", 0, new object[0]);
        }

        int dam = this.攻击单位(atker, (list.Count > 0) ? list[0] : null, atker.数据.攻击);
        // 践踏 carries leftover damage to the next target and finally to the player, where 攻击单位
        // returns 0 and ends the loop. Example: attack 6 against units with 2 and 3 life leaves 4,
        // then 1, and the player takes 1.
        if (atker.数据.践踏 > 0)
        {
            bool bo = false;
            while (dam > 0)
            {
                bo = true;
                list.RemoveAt(0);
                this.Logdebug(atker.单位模版.Name, "  践踏，剩余攻击力=", dam);
                dam = this.攻击单位(atker, (list.Count > 0) ? list[0] : null, dam);
            }
            if (bo)
            {
                this.客户端提示单位静止异能(atker.X, atker.Y, "头顶提示_践踏", 0, new object[0]);
            }
        }
    }
    /// <summary>
    /// Resolves one hit and returns the attack left over for 践踏. A hit on the player returns 0.
    /// Against a unit, 普攻护甲 counts as extra life when absorbing the hit and is taken off the damage
    /// passed to 单位受伤. Example: life 3, 普攻护甲 1, 剩余攻击力 6 gives num2 = min(4, 6) = 4, damage 3,
    /// leftover 2. If num2 does not exceed the armour, 0 is returned.
    /// </summary>
    private int 攻击单位(战场单位 atker, 战场单位 target, int 剩余攻击力)
    {
        // The shared 普攻延迟 is set on every hit from the animation mode and used as the display
        // delay below.
        if (GameCenter.IsSpineAnimation)
        {
            普攻延迟 = 0.05f;
        }
        else
        {
            普攻延迟 = 0.5f;
        }
        if (剩余攻击力 <= 0)
        {
            return 0;
        }
        this.单位行动表现(atker, 攻击动作枚举.普攻, 0f);
        if (target == null)
        {
            this.Logdebug(atker.单位模版.Name, "(x", atker.X, "y", atker.Y, ")(", atker.数据.攻击, "/", atker.数据.生命, ")  攻击玩家");
            if (atker.数据.对国王额外伤害 > 0)
            {
                // A value of 100 or more means the bonus equals the unit's attack. Example: 剩余攻击力
                // 4 and attack 4 with value 100 deal 8; with value 2 they deal 6. 回命 heals the
                // same total.
                int n = (atker.数据.对国王额外伤害 >= 100) ? atker.数据.攻击 : atker.数据.对国王额外伤害;
                this.Logdebug(atker.单位模版.Name, "  对玩家额外伤害=", n);
                this.客户端提示单位静止异能(atker.X, atker.Y, "头顶提示_对玩家伤害", 普攻延迟, n);
                this.玩家受伤(1 - atker.所属玩家INDEX, 剩余攻击力 + n, atker, 普攻延迟);
                if (atker.数据.回命 > 0)
                {
                    this.Logdebug(atker.单位模版.Name, "  回命");
                    this.客户端表现对目标特效(atker.所属玩家INDEX, "lifelink", atker.X, atker.Y, atker.X, atker.Y, 普攻延迟);
                    this.玩家回复生命(atker.所属玩家INDEX, 剩余攻击力 + n, 普攻延迟);
                }
            }
            else
            {
                this.玩家受伤(1 - atker.所属玩家INDEX, 剩余攻击力, atker, 普攻延迟);
                if (atker.数据.回命 > 0)
                {
                    this.Logdebug(atker.单位模版.Name, "  回命");
                    this.客户端表现对目标特效(atker.所属玩家INDEX, "lifelink", atker.X, atker.Y, atker.X, atker.Y, 普攻延迟);
                    this.玩家回复生命(atker.所属玩家INDEX, 剩余攻击力, 普攻延迟);
                }
            }
            return 0;
        }
        this.Logdebug(new object[]
        {
            atker.单位模版.Name,
            "(",
            atker.数据.攻击,
            "/",
            atker.数据.生命,
            ")  攻击对面单位：",
            target.单位模版.Name,
            "(",
            target.数据.攻击,
            "/",
            target.数据.生命,
            ")"
        });
        int num = (target.数据.普攻护甲 > 0) ? target.数据.普攻护甲 : 0;
        int num2 = Math.Min(target.数据.生命 + num, 剩余攻击力);
        if (num > 0)
        {
            this.客户端表现对目标特效(target.所属玩家INDEX, "hujia", target.X, target.Y, target.X, target.Y, 普攻延迟);
            if (num2 <= num)
            {
                return 0;
            }
        }
        this.单位受伤(atker, target, num2 - num, 普攻延迟);

        // 死触 marks the target for removal whatever damage was actually dealt.
        if (atker.数据.死触 > 0)
        {
            this.客户端表现对目标特效(atker.所属玩家INDEX, "deathtouch", atker.X, atker.Y, target.X, target.Y, 普攻延迟);
            target.消灭印记 = true;
        }
        // 受伤时反击 strikes back with the target's attack minus the attacker's 普攻护甲. A result ≤ 0 is
        // ignored by 单位受伤.
        if (target.数据.受伤时反击 > 0)
        {
            int num3 = (atker.数据.普攻护甲 > 0) ? atker.数据.普攻护甲 : 0;
            if (num3 > 0)
            {
                this.客户端表现对目标特效(atker.所属玩家INDEX, "hujia", atker.X, atker.Y, atker.X, atker.Y, 普攻延迟);
            }
            this.单位受伤(target, atker, target.数据.攻击 - num3, 普攻延迟);
        }
        return 剩余攻击力 - num2;
    }

    /// <summary>
    /// Adds 费用修正 to the permanent cost correction of randomly chosen hand cards, each card at most
    /// once. 张数 is cast to int as the count, and its 0 value selects up to 99 cards. Returns
    /// whether any card changed.
    /// </summary>
    internal bool 修正费用(范围使用方式 张数, int 费用修正, playBattleData p, float delay)
    {
        int num = 0;
        List<int> arrayList = new List<int>();
        foreach (手牌 ph in p.CardInHand.Values)
        {
            arrayList.Add(ph.GUID);
        }
        // Same ascending ordering as in 随机失去卡牌, so the random index maps to the same card whatever
        // the dictionary's order.
        arrayList.Sort((a, b) => {

            if (a >= b)
            {
                return 1;
            }
            else if (a < b)
            {
                return -1;
            }
            else
            {
                return 0;
            }

        });
        int num2 = 99;
        if (张数 != 0)
        {
            num2 = (int)张数;
        }
        for (int i = 0; i < num2; i++)
        {
            if (arrayList.Count == 0)
            {
                break;
            }
            num++;
            int index = GameCenter.battleSystem.randomFactory.NextInt(arrayList.Count);
            this.Logdebug("修正费用  ==  获取随机数 == BattleState == 1826 == ", index, " == bound == ", arrayList.Count, " == seed == ", GameCenter.battleSystem.randomFactory.seed);
            int num3 = arrayList[index];
            arrayList.Remove(num3);
            p.CardInHand[num3].永久费用修正 += 费用修正;
            this.客户端更新手牌费用(p, p.CardInHand[num3]);
        }
        return num > 0;
    }

    /// <summary>
    /// Like 修正费用, but it only picks cards not yet revealed and reveals each one before changing its
    /// cost.
    /// </summary>
    internal bool 洞察并修正费用(范围使用方式 张数, int 费用修正, playBattleData p, float delay)
    {
        int num = 0;
        List<int> arrayList = new List<int>();
        foreach (手牌 ph in p.CardInHand.Values)
        {
            if (!ph.暴露)
            {
                arrayList.Add(ph.GUID);
            }
        }
        arrayList.Sort((a, b) => {

            if (a >= b)
            {
                return 1;
            }
            else if (a < b)
            {
                return -1;
            }
            else
            {
                return 0;
            }

        });
        int num2 = 99;
        if (张数 != 0)
        {
            num2 = (int)张数;
        }
        for (int i = 0; i < num2; i++)
        {
            if (arrayList.Count == 0)
            {
                break;
            }
            num++;
            int index = GameCenter.battleSystem.randomFactory.NextInt(arrayList.Count);
            this.Logdebug("洞察并修正费用  ==  获取随机数 == BattleState == 1854 == ", index, " == bound == ", arrayList.Count, " == seed == ", GameCenter.battleSystem.randomFactory.seed);
            int num3 = arrayList[index];
            arrayList.Remove(num3);
            this.暴露指定手牌(p, delay, num3);
            p.CardInHand[num3].永久费用修正 += 费用修正;
            this.客户端更新手牌费用(p, p.CardInHand[num3]);
        }
        return num > 0;
    }

    /// <summary>
    /// Reveals up to 张数 random unrevealed cards of p's hand and returns whether any was revealed. A
    /// 张数 of 0 or less reveals nothing.
    /// </summary>
    internal bool 洞察(int 张数, playBattleData p, float delay)
    {
        int num = 0;
        List<int> arrayList = new List<int>();
        foreach (手牌 ph in p.CardInHand.Values)
        {
            if (!ph.暴露)
            {
                arrayList.Add(ph.GUID);
            }
        }
        arrayList.Sort((a, b) => {

            if (a >= b)
            {
                return 1;
            }
            else if (a < b)
            {
                return -1;
            }
            else
            {
                return 0;
            }

        });
        for (int i = 0; i < 张数; i++)
        {
            if (arrayList.Count == 0)
            {
                break;
            }
            num++;
            int index = GameCenter.battleSystem.randomFactory.NextInt(arrayList.Count);
            this.Logdebug("洞察  ==  获取随机数 == BattleState == 1881 == ", index, " == bound == ", arrayList.Count, " == seed == ", GameCenter.battleSystem.randomFactory.seed);
            int num2 = arrayList[index];
            arrayList.Remove(num2);
            this.暴露指定手牌(p, delay, num2);
        }
        return num > 0;
    }

    /// <summary>
    /// The GUID must be in hand, because the dictionary indexer throws otherwise.
    /// </summary>
    public void 暴露指定手牌(playBattleData p, float delay, int seeguid)
    {
        p.CardInHand[seeguid].暴露 = true;
        this.客户端表现暴露卡牌(seeguid, p, delay);
    }

    /// <summary>
    /// 生成一个影子单位（克隆自己型的）
    /// </summary>
    /// <param name="ut">克隆源</param>
    /// <param name="列"></param>
    /// <param name="行"></param>
    internal void 克隆战场单位(战场单位 ut, float 延迟)
    {
        Vect vect = this.寻找对应空格(ut.X, ut.Y);
        if (vect == null)
        {
            return;
        }
        战场单位 战场单位 = new 战场单位(ut.单位模版, vect.X, vect.Y);
        this.单位入场(战场单位, vect.X, vect.Y, false);
        foreach (UnitBuffMod unitBuffMod in ut.Buff列表)
        {
            this.操作BUFF(战场单位, unitBuffMod, 延迟);
        }
        战场单位.数据.生命 = ut.数据.生命;
        战场单位.新进单位 = false;
        战场单位.已触发效应 = new List<string>();
        if (ut.已触发效应 != null)
        {
            foreach (string item in ut.已触发效应)
            {
                战场单位.已触发效应.Add(item);
            }
        }
        this.显示生成单位(战场单位.单位模版.ID, vect.X, vect.Y, 延迟, 单位生成表现枚举.克隆);
    }

    /// <summary>
    /// Subtracts Dam from the player's life and adds it to 上轮受伤. It credits the attacker's round
    /// stats and, for damage to the enemy, the card statistics entry for the attacker's template.
    /// Every unit of the hurt side then fires 单位_我方受伤时, and every unit of the other side fires
    /// 单位_敌方受伤时. Zero damage does nothing and returns false.
    /// </summary>
    public bool 玩家受伤(int pIndex, int Dam, 战场单位 atker, float 结算延迟)
    {
        if (Dam == 0)
        {
            return false;
        }
        if (atker != null)
        {
            atker.本轮造成伤害 += Dam;
            if (pIndex != atker.所属玩家INDEX)
            {
                atker.本轮对敌玩家造成伤害 += Dam;
                if (Player.玩家数据.卡牌数值统计.TryGetValue(atker.单位模版.ID, out data))
                {
                    data.对玩家造成伤害 += Dam;
                }
            }
        }
        this.玩家状态[pIndex].生命 -= Dam;
        this.玩家状态[pIndex].上轮受伤 += Dam;
        foreach (战场单位 战场单位 in this.遍历某方单位(pIndex))
        {
            this.个体单位触发异能(战场单位, 单位异能触发时机.单位_我方受伤时);
        }
        foreach (战场单位 战场单位2 in this.遍历某方单位(1 - pIndex))
        {
            this.个体单位触发异能(战场单位2, 单位异能触发时机.单位_敌方受伤时);
        }
        this.Logdebug(new object[]
        {
            this.玩家状态[pIndex].名称,
            "：受伤",
            Dam,
            " =",
            this.玩家状态[pIndex].生命
        });
        // 生命、受击刷新
        this.玩家受伤表现(Dam, pIndex, 结算延迟, "受伤");
        return true;
    }

    /// <summary>
    /// Adds HEAL to life unless a unit forbids it, doubling it once if the player has any 双倍获得生命
    /// unit, and fires the 获得生命 triggers on both sides. Zero heal or a forbidden heal returns
    /// false.
    /// </summary>
    public bool 玩家回复生命(int pIndex, int HEAL, float 结算延迟)
    {
        if (HEAL == 0)
        {
            return false;
        }
        if (this.有获得生命禁止单位(pIndex))
        {
            return false;
        }
        if (this.有获得生命加倍单位(pIndex))
        {
            HEAL *= 2;
        }
        this.玩家状态[pIndex].生命 += HEAL;
        this.Logdebug(new object[]
        {
            this.玩家状态[pIndex].名称,
            "：获得生命:",
            HEAL,
            "  剩余：",
            this.玩家状态[pIndex].生命
        });
        this.玩家受伤表现(-HEAL, pIndex, 结算延迟, "回复");
        foreach (战场单位 战场单位 in this.遍历某方单位(pIndex))
        {
            this.个体单位触发异能(战场单位, 单位异能触发时机.单位_我方获得生命时);
        }
        foreach (战场单位 战场单位2 in this.遍历某方单位(1 - pIndex))
        {
            this.个体单位触发异能(战场单位2, 单位异能触发时机.单位_敌方获得生命时);
        }
        return true;
    }

    /// <summary>
    /// 判断指定玩家是否被禁止获得生命
    /// </summary>
    /// <param name="pIndex"></param>
    /// <returns></returns>
    private bool 有获得生命禁止单位(int pIndex)
    {
        foreach (战场单位 战场单位 in this.遍历某方单位(pIndex))
        {
            if (战场单位.数据.己方无法获得生命 > 0)
            {
                return true;
            }
        }
        foreach (战场单位 战场单位2 in this.遍历某方单位(1 - pIndex))
        {
            if (战场单位2.数据.敌方无法获得生命 > 0)
            {
                return true;
            }
        }
        return false;
    }
    private bool 有获得生命加倍单位(int pIndex)
    {
        foreach (战场单位 战场单位 in this.遍历某方单位(pIndex))
        {
            if (战场单位.数据.双倍获得生命 > 0)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Yields the side's occupied cells, x then y; index 0 covers x 0–2 and index 1 covers x 3–5.
    /// The board is read lazily, so a caller sees changes made while it iterates.
    /// </summary>
    private IEnumerable<战场单位> 遍历某方单位(int index)
    {
        int x = index * 3;
        for (int i = x; i < x + 3; i++)
        {
            for (int n = 0; n < 3; n++)
            {
                if (this.当前部署[i, n] == null)
                {
                    continue;
                }
                yield return this.当前部署[i, n];
            }
        }
        yield break;
    }

    /// <summary>
    /// Applies damage after 护甲 and records it. Damage not above 护甲 is absorbed entirely, with a
    /// hint and no trigger; otherwise 护甲 is subtracted, so 5 against 护甲 2 deals 3. Damage from a
    /// 新进单位 is ignored when the target has 免疫新进单位伤害. Non-positive damage does nothing.
    /// </summary>
    public void 单位受伤(战场单位 atker, 战场单位 target, int 实际伤害, float 结算延迟)
    {
        if (实际伤害 <= 0)
        {
            return;
        }
        int num = (target.数据.护甲 > 0) ? target.数据.护甲 : 0;
        if (num > 0)
        {
            if (实际伤害 <= num)
            {
                this.Logdebug(new object[]
                {
                    target.单位模版.Name,
                    "(x",
                    target.X,
                    "y",
                    target.Y,
                    ")  受到伤害",
                    实际伤害,
                    "被护甲抵抗",
                    Math.Min(实际伤害, num)
                });
                this.客户端提示单位静止异能(target.X, target.Y, "头顶提示_护甲抵抗", 结算延迟, new object[]
                {
                    Math.Min(实际伤害, num)
                });
                return;
            }
            实际伤害 -= num;
        }
        if (atker != null)
        {
            if (target.数据.免疫新进单位伤害 > 0 && atker.新进单位)
            {
                this.Logdebug(new object[]
                {
                    target.单位模版.Name,
                    "(x",
                    target.X,
                    "y",
                    target.Y,
                    ")  受到伤害",
                    实际伤害,
                    "免疫新单位伤害"
                });
                this.客户端提示单位静止异能(target.X, target.Y, "头顶提示_免疫新单位伤害", 结算延迟, new object[0]);
                return;
            }
            atker.本轮造成伤害 += 实际伤害;
            atker.本轮对生物造成伤害 += 实际伤害;
            // The attacker is added on every hit, and 单位死亡 increments 本轮消灭单位数 once per entry.
            target.本轮伤害过自己的单位.Add(atker);
            if (atker.新进单位)
            {
                target.本轮受到新单位伤害 += 实际伤害;
            }
        }
        target.本轮受到伤害 += 实际伤害;
        target.数据.生命 -= 实际伤害;
        this.Logdebug(new object[]
        {
            target.单位模版.Name,
            "(x",
            target.X,
            "y",
            target.Y,
            ")  受到伤害",
            实际伤害,
            "=",
            target.数据.攻击,
            "/",
            target.数据.生命
        });
        // A target at 0 life or less is only marked here; removal happens in 单位死亡结算. A surviving
        // target fires 单位_受伤时.
        if (target.数据.生命 <= 0)
        {
            this.Logdebug(new object[]
            {
                target.单位模版.Name,
                "(x",
                target.X,
                "y",
                target.Y,
                ")  标记被消灭"
            });
            target.消灭印记 = true;
        }
        else
        {
            this.个体单位触发异能(target, 单位异能触发时机.单位_受伤时);
        }
        this.单位受伤表现(实际伤害, target, 结算延迟);
    }
    public virtual void 表现复制单位到手牌(战场单位 ut, float 算出延迟时间)
    {
    }
    /// <summary>
    /// Raises life to heal rather than by heal, and returns false if life is already at least heal.
    /// Example: life 2 with heal 5 sets life to 5 and shows 3 healed.
    /// </summary>
    public bool 治疗单位(战场单位 target, int heal, float 延迟)
    {
        if (target.数据.生命 >= heal)
        {
            return false;
        }
        int n = heal - target.数据.生命;
        target.数据.生命 = heal;
        this.Logdebug(new object[]
        {
            target.单位模版.Name,
            "(x",
            target.X,
            "y",
            target.Y,
            ")  回复生命至",
            heal
        });
        治疗单位表现(target, n, 延迟);
        return true;
    }

    /// <summary>
    /// 某个单位死亡时的处理
    /// </summary>
    /// <returns></returns>
    /// 

    protected virtual bool 单位死亡结算()
    {
        int num = 0;
        int[] array = new int[2];
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                战场单位 战场单位 = this.当前部署[i, j];
                if (战场单位 != null)
                {
                    if (战场单位.消灭印记 || 战场单位.数据.生命 <= 0)
                    {
                        num++;
                        array[战场单位.所属玩家INDEX]++;
                        this.Logdebug(new object[]
                        {
                            战场单位.单位模版.Name,
                            "(x",
                            i,
                            "y",
                            j,
                            ")  死亡"
                        });
                        this.单位死亡(战场单位);
                    }
                }
            }
        }
        if (num > 0)
        {
            战场单位[,] BD = this.当前部署;
            int length = BD.GetLength(0);
            int length2 = BD.GetLength(1);
            for (int i = 0; i < length; i++)
            {
                for (int j = 0; j < length2; j++)
                {
                    战场单位 战场单位 = BD[i, j];
                    if (战场单位 != null)
                    {
                        for (int k = 0; k < array[战场单位.所属玩家INDEX]; k++)
                        {
                            this.个体单位触发异能(战场单位, 单位异能触发时机.单位_其他单位死亡);
                            this.个体单位触发异能(战场单位, 单位异能触发时机.单位_其他友军死亡);
                        }
                        for (int l = 0; l < array[1 - 战场单位.所属玩家INDEX]; l++)
                        {
                            this.个体单位触发异能(战场单位, 单位异能触发时机.单位_其他单位死亡);
                            this.个体单位触发异能(战场单位, 单位异能触发时机.单位_其他敌军死亡);
                        }
                    }
                }
            }
        }
        return num > 0;
    }

    /// <summary>
    /// 游戏胜负结算
    /// </summary>
    /// <returns></returns>
    private bool 游戏胜负结算()
    {
        if (this.玩家状态[0].生命 <= 0 && this.玩家状态[1].生命 <= 0)
        {
            int index = GameCenter.battleSystem.randomFactory.NextInt(2);
            this.Logdebug("游戏结束原因.平局随机胜负  ==  获取随机数 == BattleState == 2125 == ", index, " == bound == ", 2, " == seed == ", GameCenter.battleSystem.randomFactory.seed);
            this.游戏结束(index, 游戏结束原因.平局随机胜负);
            return true;
        }
        if (this.玩家状态[0].生命 <= 0)
        {
            this.游戏结束(1, 游戏结束原因.玩家生命为0);
            return true;
        }
        if (this.玩家状态[1].生命 <= 0)
        {
            this.游戏结束(0, 游戏结束原因.玩家生命为0);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 单个单位的死亡处理
    /// </summary>
    /// <param name="ut"></param>
    public void 单位死亡(战场单位 ut)
    {
        this.个体单位触发异能(ut, 单位异能触发时机.单位_死亡);
        this.本轮死亡数++;
        this.本轮各方死亡数[ut.所属玩家INDEX]++;
        if (this.本轮各方死亡单位[ut.所属玩家INDEX] == null)
        {
            this.本轮各方死亡单位[ut.所属玩家INDEX] = new List<int>();
        }
        this.本轮各方死亡单位[ut.所属玩家INDEX].Add(ut.单位模版.ID);
        this.总死亡数++;
        for (int i = 0; i < ut.本轮伤害过自己的单位.Count; i++)
        {
            ut.本轮伤害过自己的单位[i].本轮消灭单位数++;
            if (Player.玩家数据.卡牌数值统计.TryGetValue(ut.本轮伤害过自己的单位[i].单位模版.ID, out data))
            {
                data.杀死单位数量++;
            }
        }
        this.单位离场(ut, 单位离场表现枚举.渐隐消失, 0f);
        this.客户端表现结算效应(ut.X, ut.Y, ut.所属玩家INDEX, "异能提示_阵亡", 0, 0.5f, ut.单位模版, null, 异能提示类型.单位死亡);
        this.死亡处理表现(ut);

        ut.数据.生命 = 0;
    }


    /// <summary>
    ///  单位离场
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void 单位离场(战场单位 ut, 单位离场表现枚举 表现方式 = 单位离场表现枚举.渐隐消失, float 表现延迟时间 = 0)
    {
        if (ut == null || ut.已离场)
        {
            return;
        }
        this.注册触发事件(ut.单位模版.绑定触发效应, ut.X, ut.Y, ut, false);
        for (int i = 0; i < ut.Buff列表.Count; i++)
        {
            this.注册触发事件(ut.Buff列表[i].添加触发效应, ut.X, ut.Y, ut, false);
        }
        this.玩家状态[ut.所属玩家INDEX].生物数--;
        this.当前部署[ut.X, ut.Y] = null;
        this.Logdebug(new object[]
        {
            ut.单位模版.Name,
            "(x",
            ut.X,
            "y",
            ut.Y,
            ")  离场"
        });

        if (表现方式 != 单位离场表现枚举.无)
        {
            this.单位离场表现(ut, 表现延迟时间, 表现方式);
        }
        foreach (Vect vect in this.迭代相邻格(ut.X, ut.Y))
        {
            战场单位 战场单位 = this.当前部署[vect.X, vect.Y];
            if (战场单位 != null && 战场单位.数据.协战 > 0 && 战场单位.数据.沉默 <= 0)
            {
                this.失去协战BUFF(战场单位, false, 表现延迟时间);
                // 系统 suppresses the lost-协战 effect on neighbours.
                if (表现方式 != 单位离场表现枚举.系统)
                {
                    this.客户端表现对目标特效(ut.所属玩家INDEX, "losxiezhan", 战场单位.X, 战场单位.Y, 战场单位.X, 战场单位.Y, 0f);
                }
            }
        }
        if (ut.数据.协战 > 0 && ut.数据.沉默 <= 0)
        {
            this.失去协战BUFF(ut, true, 表现延迟时间);
        }
        ut.已离场 = true;
    }

    public virtual void 单位离场表现(战场单位 战场单位, float 表现延迟时间, 单位离场表现枚举 表现方式)
    {
    }
    /// <summary>
    /// 相邻单位进行位置交换
    /// </summary>
    /// <param name="ut"></param>
    internal 战场单位 相邻换位(战场单位 ut, float 结算延迟)
    {
        foreach (Vect vect in this.迭代相邻格(ut.X, ut.Y))
        {
            战场单位 战场单位 = this.当前部署[vect.X, vect.Y];
            if (战场单位 != null)
            {
                this.心灵操控表现(战场单位, ut.X, ut.Y, 结算延迟);

                this.单位离场(战场单位, 单位离场表现枚举.无, 结算延迟);
                this.单位离场(ut, 单位离场表现枚举.无, 结算延迟);
                this.单位入场(战场单位, ut.X, ut.Y, false);
                this.单位入场(ut, vect.X, vect.Y, false);
                return 战场单位;
            }
        }
        return null;
    }

    #region 回合开始等重置及时间处理

    /// <summary>
    /// 开始回合阶段
    /// </summary>
    public void OnStartRound()
    {
        this.Logdebug("收到   开始回合阶段消息   处理前回合数", this.回合数);
        this.清算统计数字();
        this.回合数++;
        this.回合经过时间 = 0;
        this.部署剩余时间 = this.每回合时限;

        if (this.回合数 >= this.最大回合数)
        {
            if (this.玩家状态[0].生命 < this.玩家状态[1].生命)
            {
                this.游戏结束(1, 游戏结束原因.回合数上限);
            }
            else if (this.玩家状态[0].生命 > this.玩家状态[1].生命)
            {
                this.游戏结束(0, 游戏结束原因.回合数上限);
            }
            else
            {
                int index = GameCenter.battleSystem.randomFactory.NextInt(2);
                this.Logdebug("游戏结束原因.回合数平局随机胜负  ==  获取随机数 ===  BattleState  301  == ", index, " == bound == ", 2, " == seed == ", GameCenter.battleSystem.randomFactory.seed);
                this.游戏结束(index, 游戏结束原因.回合数平局随机胜负);
            }
            return;
        }

        // Supply comes before the cost correction, so cards drawn this round are corrected too.
        // 部署前洞察 then runs before the deployment phase is entered.
        this.回合开始补给();
        this.修正手牌费用();
        this.部署前洞察();
        this.当前阶段 = 游戏阶段.部署阶段;
        this.阶段经过时间 = 0;
        this.回合开始阶段处理();

        this.存在换牌阶段 = false;
    }
    /// <summary>
    /// 无 skips 单位离场表现, and 系统 also suppresses the neighbours' lost-协战 effect.
    /// </summary>
    public enum 单位离场表现枚举
    {
        渐隐消失,
        瞬间消失,
        回手,
        无,
        幻像消失,
        系统
    }
    public enum 异能提示类型
    {
        有害,
        有益,
        单位死亡,
        烧卡,
        弃牌
    }
    /// <summary>
    /// Predicate that 根据条件搜索卡牌 uses to filter library cards.
    /// </summary>
    private delegate bool 搜索条件(dCard card);

    #endregion
    /// <summary>
    /// Values start at 1 and count up in declaration order.
    /// </summary>
    public enum 游戏结束原因
    {
        玩家未进入 = 1,
        玩家生命为0,
        对方掉线,
        玩家投降,
        回合数上限,
        平局随机胜负,
        回合数平局随机胜负
    }
    public enum 获得卡牌表现枚举
    {
        直接出现,
        从牌库获得,
        从场上获得,
        从牌库并展示,
        复制对手手牌,
        不显示
    }
    /// <summary>
    /// Offsets that 寻找对应空格 tries in this order: the four orthogonal steps, the diagonals, straight
    /// two-step moves, two-by-one moves, then the far corners. 寻找对应空格 applies the x part toward the
    /// middle of the board.
    /// </summary>
    private Vect[] 查询位置顺序 = new Vect[]
    {
        new Vect(1, 0),
        new Vect(-1, 0),
        new Vect(0, 1),
        new Vect(0, -1),
        new Vect(1, 1),
        new Vect(1, -1),
        new Vect(-1, 1),
        new Vect(-1, -1),
        new Vect(2, 0),
        new Vect(-2, 0),
        new Vect(0, 2),
        new Vect(0, -2),
        new Vect(2, 1),
        new Vect(2, -1),
        new Vect(-2, 1),
        new Vect(-2, -1),
        new Vect(1, 2),
        new Vect(-1, 2),
        new Vect(1, -2),
        new Vect(-1, -2),
        new Vect(2, 2),
        new Vect(2, -2),
        new Vect(-2, 2),
        new Vect(-2, -2)
    };
    /// <summary>
    /// Overwritten at the start of every 攻击单位 call and read only there.
    /// </summary>
    private float 普攻延迟 = 0.05f;
    public int[] 双方冰封格数 = new int[2];
    /// <summary>
    /// Read by the 加冰封数 and 减冰封数 cost corrections.
    /// </summary>
    public int 冰封格数;
}
