using System;
using System.Collections.Generic;

/// <summary>
/// A card ability waiting in BattleState.已触发效应. When it resolves, BattleState asks 符合条件 and hands the
/// matching 效应数据 with the number recorded by 记录触发时数据 to 根据效果类型结算, which applies it through
/// BattleState and returns how long its animation takes.
/// </summary>
public class TriggeredEvent
{
    // The UnitBuffMod.系统BUFFS that the effects 传承 .. 加护甲 add, one per point of the number.
    static readonly int[] 系统BUFF = { 200000099, 200000001, 200000002, 200000003, 200000004, 200000005, 200000006, 200000007, 200000008, 200000012 };

    public EventMod Mod;
    public 战场单位 主体单位;
    public int 触发坐标X;
    public int 触发坐标Y;
    public dCard 相关卡牌;
    public playBattleData OwenPlayer;
    public int 触发时参数_符合;
    public int 触发时参数_不符;

    public TriggeredEvent(EventMod mod, int x, int y, playBattleData owner, dCard card, 战场单位 subject)
    {
        Mod = mod;
        触发坐标X = x;
        触发坐标Y = y;
        OwenPlayer = owner;
        相关卡牌 = card;
        主体单位 = subject;
    }

    public void 记录触发时数据(BattleState bs)
    {
        触发时参数_符合 = 取数值(bs, Mod.符合条件效应);
        触发时参数_不符 = 取数值(bs, Mod.不符条件效应);
    }

    int 取数值(BattleState bs, 效应数据 e)
    {
        if (e == null)
        {
            return 0;
        }
        playBattleData 敌方 = bs.玩家状态[1 - OwenPlayer.Index];
        switch (e.数据类型)
        {
            case 效果数据.主体攻击力: return 主体单位 == null ? 0 : 主体单位.数据.攻击;
            case 效果数据.主体生命: return 主体单位 == null ? 0 : 主体单位.数据.生命;
            case 效果数据.主体本轮受到伤害: return 主体单位 == null ? 0 : 主体单位.本轮受到伤害;
            case 效果数据.本轮死亡数: return bs.本轮死亡数;
            case 效果数据.我方生物数: return OwenPlayer.生物数;
            case 效果数据.敌方生物数: return 敌方.生物数;
            case 效果数据.我方手牌数: return OwenPlayer.手牌数;
            case 效果数据.敌方手牌数: return 敌方.手牌数;
            case 效果数据.冰封格数: return bs.冰封格数;
        }
        return e.参数;
    }

    public bool 符合条件(BattleState bs)
    {
        playBattleData 敌方 = bs.玩家状态[1 - OwenPlayer.Index];
        switch (Mod.条件)
        {
            case 效应条件.主体为新进单位: return 主体单位 != null && 主体单位.新进单位;
            case 效应条件.主体本轮受过伤害: return 主体单位 != null && 主体单位.本轮受到伤害 > 0;
            case 效应条件.本轮有单位死亡: return bs.本轮死亡数 > 0;
            case 效应条件.我方生命少于敌方: return OwenPlayer.生命 < 敌方.生命;
            case 效应条件.我方手牌少于敌方: return OwenPlayer.手牌数 < 敌方.手牌数;
            case 效应条件.战场有冰封格: return bs.冰封格数 > 0;
        }
        return true;
    }

    public float 根据效果类型结算(BattleState bs, 效应数据 e, int 数值, TriggeredEvent te)
    {
        if (e == null || e.效果 == 效应类型.无)
        {
            return 0;
        }
        bs.Logdebug("结算效应：", Mod.名称, " ", e.效果, " 数值=", 数值, " x", 触发坐标X, "y", 触发坐标Y);
        战场单位 来源 = 相关卡牌 != null && 相关卡牌.类型 == 卡牌类型.单位 ? 主体单位 : null;
        bool 有效果 = false;
        List<Vect> 目标格 = null;
        if (e.效果 <= 效应类型.复制单位到手牌)
        {
            List<Vect> 候选 = 范围格(e).FindAll(v => 可作用(bs.当前部署[v.X, v.Y], e.效果));
            目标格 = 选取(候选, e.方式);
            for (int i = 0; i < 目标格.Count; i++)
            {
                有效果 |= 作用于单位(bs, e, 数值, bs.当前部署[目标格[i].X, 目标格[i].Y], 来源, e.结算点延迟 + i * e.结算点间隔延迟);
            }
        }
        else if (e.效果 <= 效应类型.冰封格子)
        {
            List<Vect> 候选 = 范围格(e).FindAll(v => e.效果 == 效应类型.冰封格子 ? bs.格子状态[v.X, v.Y] == 格子状态枚举.正常 : bs.当前部署[v.X, v.Y] == null);
            目标格 = 选取(候选, e.方式);
            for (int i = 0; i < 目标格.Count; i++)
            {
                int x = 目标格[i].X, y = 目标格[i].Y, 方 = x < 3 ? 0 : 1;
                float d = e.结算点延迟 + i * e.结算点间隔延迟;
                if (e.效果 == 效应类型.冰封格子)
                {
                    bs.格子状态[x, y] = 格子状态枚举.冰封;
                    bs.冰封格数++;
                    bs.双方冰封格数[方]++;
                    bs.客户端表现冰封格子(x, y, d);
                    有效果 = true;
                }
                else if (i < Math.Max(1, 数值))
                {
                    有效果 |= bs.复活本轮死亡单位(1, 方, d, x, y) > 0;
                }
            }
        }
        else
        {
            List<playBattleData> 玩家 = new List<playBattleData>();
            if (e.阵营 != 影响阵营.敌方 || e.效果 == 效应类型.自己获得固定卡牌)
            {
                玩家.Add(OwenPlayer);
            }
            if (e.阵营 != 影响阵营.我方 && e.效果 != 效应类型.自己获得固定卡牌)
            {
                玩家.Add(bs.玩家状态[1 - OwenPlayer.Index]);
            }
            foreach (playBattleData p in 玩家)
            {
                有效果 |= 作用于玩家(bs, e, 数值, p, 来源, e.结算点延迟);
            }
        }
        if (!有效果 && !e.无效果时也播放特效)
        {
            return 0;
        }
        int index = OwenPlayer.Index;
        if (主体单位 != null && e.攻击动作 != 攻击动作枚举.None)
        {
            bs.单位行动表现(主体单位, e.攻击动作, e.动作延迟);
        }
        if (!string.IsNullOrEmpty(e.触发特效ID))
        {
            bs.客户端表现特效(触发坐标X, 触发坐标Y, index, e.触发特效ID);
        }
        if (!string.IsNullOrEmpty(e.目标特效ID))
        {
            if (目标格 == null || 目标格.Count == 0 || e.特效播放方式 == 特效播放方式枚举.只在触发格播放一次)
            {
                bs.客户端表现对目标特效(index, e.目标特效ID, 触发坐标X, 触发坐标Y, 触发坐标X, 触发坐标Y, e.目标特效延迟);
            }
            else
            {
                for (int i = 0; i < 目标格.Count; i++)
                {
                    bs.客户端表现对目标特效(index, e.目标特效ID, 触发坐标X, 触发坐标Y, 目标格[i].X, 目标格[i].Y, e.目标特效延迟 + i * e.位置推进间隔延迟);
                }
            }
        }
        if (!e.无触发提示 && 相关卡牌 != null && 相关卡牌.类型 == 卡牌类型.单位 && !string.IsNullOrEmpty(Mod.说明文本))
        {
            bs.客户端表现结算效应(触发坐标X, 触发坐标Y, index, Mod.说明文本, Mod.说明参数, e.效应时长, 相关卡牌, 目标格,
                e.阵营 == 影响阵营.我方 ? BattleState.异能提示类型.有益 : BattleState.异能提示类型.有害);
        }
        return e.效应时长;
    }

    List<Vect> 范围格(效应数据 e)
    {
        List<Vect> l = new List<Vect>();
        for (int x = 0; x < 6; x++)
        {
            for (int y = 0; y < 3; y++)
            {
                int dx = Math.Abs(x - 触发坐标X), dy = Math.Abs(y - 触发坐标Y);
                bool 在内;
                switch (e.范围)
                {
                    case 效应范围.十字: 在内 = dx + dy == 1; break;
                    case 效应范围.上下两格: 在内 = dx == 0 && dy == 1; break;
                    case 效应范围.四周8格: 在内 = dx <= 1 && dy <= 1 && dx + dy > 0; break;
                    case 效应范围.横排: 在内 = dy == 0; break;
                    case 效应范围.竖列: 在内 = dx == 0; break;
                    case 效应范围.全场: 在内 = true; break;
                    default: 在内 = dx + dy == 0; break;
                }
                bool 我方格 = (x < 3 ? 0 : 1) == OwenPlayer.Index;
                if (在内 && (e.阵营 == 影响阵营.双方 || 我方格 == (e.阵营 == 影响阵营.我方)))
                {
                    l.Add(new Vect(x, y));
                }
            }
        }
        return l;
    }

    // A unit marked dead is no target; a 辟邪 unit ignores the other side's effects; a 虚体 unit takes no buffs.
    bool 可作用(战场单位 t, 效应类型 效果)
    {
        if (t == null || t.消灭印记 || t.数据.生命 <= 0)
        {
            return false;
        }
        if (t.所属玩家INDEX != OwenPlayer.Index && t.数据.辟邪 > 0)
        {
            return false;
        }
        return !(t.数据.虚体 > 0 && 效果 <= 效应类型.添加指定BUFF);
    }

    static List<Vect> 选取(List<Vect> 候选, 范围使用方式 方式)
    {
        int n = (int)方式;
        if (n == 0 || 候选.Count <= n)
        {
            return 候选;
        }
        List<Vect> l = new List<Vect>();
        for (int i = 0; i < n; i++)
        {
            int k = GameCenter.battleSystem.randomFactory.NextInt(候选.Count);
            l.Add(候选[k]);
            候选.RemoveAt(k);
        }
        return l;
    }

    bool 作用于单位(BattleState bs, 效应数据 e, int n, 战场单位 t, 战场单位 来源, float d)
    {
        switch (e.效果)
        {
            case 效应类型.添加指定BUFF:
                bs.操作BUFF(t, DBtools.GetBuffMod(e.参数), d);
                return true;
            case 效应类型.单位受伤:
                bs.单位受伤(来源, t, n, d);
                return n > 0;
            case 效应类型.治疗单位:
                return bs.治疗单位(t, t.数据.生命 + n, d);
            case 效应类型.消灭单位:
                t.消灭印记 = true;
                return true;
            case 效应类型.单位切换攻防:
                bs.单位切换攻防(t, d);
                return true;
            case 效应类型.克隆单位:
                bs.克隆战场单位(t, d);
                return true;
            case 效应类型.心灵操控单位:
                return bs.心灵操控单位(t, OwenPlayer, d);
            case 效应类型.相邻换位:
                return bs.相邻换位(t, d) != null;
            case 效应类型.转移单位到触发格:
                return bs.当前部署[触发坐标X, 触发坐标Y] == null && bs.转移单位(t, OwenPlayer, d, 触发坐标X, 触发坐标Y);
            case 效应类型.单位回手:
                bs.单位离场(t, BattleState.单位离场表现枚举.回手, d);
                bs.玩家获得特定卡牌(bs.玩家状态[t.所属玩家INDEX], t.ID, BattleState.获得卡牌表现枚举.从场上获得, d);
                return true;
            case 效应类型.复制单位到手牌:
                bs.表现复制单位到手牌(t, d);
                return bs.玩家获得特定卡牌(OwenPlayer, t.ID, BattleState.获得卡牌表现枚举.从场上获得, d) >= 0;
        }
        for (int k = 0; k < n; k++)
        {
            bs.操作BUFF(t, DBtools.GetBuffMod(系统BUFF[e.效果 - 效应类型.传承]), d);
        }
        return n > 0;
    }

    bool 作用于玩家(BattleState bs, 效应数据 e, int n, playBattleData p, 战场单位 来源, float d)
    {
        switch (e.效果)
        {
            case 效应类型.玩家受伤: return bs.玩家受伤(p.Index, n, 来源, d);
            case 效应类型.玩家回复生命: return bs.玩家回复生命(p.Index, n, d);
            case 效应类型.抓牌: return bs.抓牌(n, p, d) > 0;
            case 效应类型.从对手牌库抓牌: return bs.从对手牌库抓牌(n, p) > 0;
            case 效应类型.自己获得固定卡牌:
                bs.表现异能产生卡牌(new Vect(触发坐标X, 触发坐标Y), n, d);
                return bs.玩家获得特定卡牌(p, n, BattleState.获得卡牌表现枚举.从场上获得, d) >= 0;
            case 效应类型.搜寻传说: return bs.搜寻传说(p, d) >= 0;
            case 效应类型.搜寻法术: return bs.搜寻法术(p, d) >= 0;
            case 效应类型.搜寻至少N费卡牌: return bs.搜寻至少N费卡牌(p, n, d) >= 0;
            case 效应类型.随机弃牌:
                bool 弃 = false;
                for (int k = 0; k < n; k++)
                {
                    弃 |= bs.随机失去卡牌(p, d);
                }
                return 弃;
            case 效应类型.返还本轮烧卡:
                if (p.本轮烧卡 == null)
                {
                    return false;
                }
                手牌 烧卡 = p.本轮烧卡;
                p.本轮烧卡 = null;
                return bs.烧卡后返还卡牌(p, 烧卡.ID, 烧卡.GUID, BattleState.获得卡牌表现枚举.从场上获得, d) >= 0;
            case 效应类型.修正手牌费用: return bs.修正费用(e.方式, n, p, d);
            case 效应类型.洞察: return bs.洞察(n, p, d);
            case 效应类型.洞察并修正费用: return bs.洞察并修正费用(e.方式, n, p, d);
        }
        return false;
    }
}
