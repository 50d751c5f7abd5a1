// Stand-in for the game server: the client's second link (RalsaRa LinkInClient framing, protobuf payloads, MsgType ids),
// served with the project's own LinkInClient on the accepted socket.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using ProtoBuf;
using RalsaRa;

namespace LocalServer
{
    public partial class GameServer
    {
        /// <summary>
        /// Announcements shown on the second link (S2C_公告更新); add with AddNotice or the console command "notice".
        /// </summary>
        public readonly List<Notice> Notices = new List<Notice>();

        void AcceptGs(Socket socket)
        {
            LinkInClient link = new LinkInClient(socket, true);
            Account a = null;
            Action<MsgType, Action<MemoryStream>> on = (type, act) => link.注册消息处理事件(type, (l, ms) =>
            {
                Log("<= " + (ushort)type + " " + type + (a != null ? " [" + a.Login + "]" : ""));
                try
                {
                    lock (stateLock)
                    {
                        act(ms);
                    }
                }
                catch (Exception e)
                {
                    Log("!! " + type + ": " + e);
                }
            });
            on(MsgType.ACK_LOGIN, ms =>
            {
                accounts.TryGetValue(Serializer.Deserialize<string>(ms) ?? "", out a);
                if (a == null)
                {
                    link.断开("no such account");
                    return;
                }
                a.GsLink = link;
                // the role's creation time and whether it is still new (UINewPlayerBuffForm: 720 hours)
                GsSend(link, MsgType.ACK_LOGINSUCCESS, new 玩家存档数据() { 角色创建时间 = a.Created, 新手账号 = DateTime.UtcNow - a.Created < TimeSpan.FromHours(720) });
                GsSend(link, MsgType.S2C_公告更新, Notices);
                GsSend(link, MsgType.S2C_商店按时自动刷新, DateTime.Now.Date.AddDays(1).ToUniversalTime());
            });
            on(MsgType.C2S_心跳检测消息响应, ms => { });
            on(MsgType.C2S_查看公告, ms => ReadNotice(link, a, Serializer.Deserialize<int>(ms)));
            on(MsgType.C2S_临时加钱, ms =>
            {
                消息_临时加钱 add = Serializer.Deserialize<消息_临时加钱>(ms);
                if (a != null)
                {
                    a.Gold += add.coin;
                    a.Diamond += add.diamond;
                    a.Dust += add.crystal;
                }
                GsSend(link, MsgType.S2C_临时加钱结果, add);
            });
            // the test panel: every card of the data up to the copies a deck may hold (a legend once)
            on(MsgType.C2S_临时添加所有卡, ms =>
            {
                foreach (var c in a != null ? GameDatas.Cards_Dic : new Dictionary<int, dCard>())
                {
                    a.Cards[c.Key] = c.Value.稀有度 == 卡牌稀有度.传说 ? 1 : 3;
                }
            });
            // the test panel: every pack open to buy, whatever its unlock condition
            on(MsgType.C2S_临时解锁卡包, ms =>
            {
                foreach (T_cardshopBean p in a != null ? SrcFactory.t_cardshopContainer.GetList : new List<T_cardshopBean>())
                {
                    a.OpenPacks.Add(p.Id);
                }
            });
            on(MsgType.C2S_去掉战役红点, ms =>
            {
                foreach (BattleInfo b in a != null ? a.Battles.Values : Enumerable.Empty<BattleInfo>())
                {
                    b.Enter = 1;
                }
            });
            // no stateLock here: the link raises this holding its own lock, which GsSend takes under stateLock
            link.掉线事件 += l =>
            {
                if (a != null && a.GsLink == link)
                {
                    a.GsLink = null;
                }
            };
            link.StartReceive();
        }

        void GsSend<T>(LinkInClient link, MsgType type, T payload)
        {
            Log("=> " + (ushort)type + " " + type);
            link.SendMsg(type, payload);
        }

        void ReadNotice(LinkInClient link, Account a, int id)
        {
            Notice n = Notices.Find(x => x.ID == id);
            公告查看结果 result = n == null ? 公告查看结果.无该公告ID : n.已失效 ? 公告查看结果.该公告已失效
                : a == null || !a.NoticesRead.Add(id) ? 公告查看结果.已查看过该公告 : 公告查看结果.成功;
            if (result == 公告查看结果.成功)
            {
                int[] type = { (int)奖励类型.金币, (int)奖励类型.粉尘, (int)奖励类型.体力, (int)奖励类型.卡牌 };
                Add(a, new Reward() { RewardType = type[(int)n.奖品类型], RewardNumber = n.奖品类型 == 公告奖品类型.卡牌 ? 1 : n.奖品数量, RewardId = n.奖品数量 });
            }
            GsSend(link, MsgType.S2C_查看公告结果, result);
        }

        /// <summary>
        /// Publishes an announcement to every player on the second link, and on the marquee.
        /// </summary>
        public void AddNotice(string title, string text)
        {
            lock (stateLock)
            {
                Notice n = new Notice() { ID = Notices.Count + 1, 中文标题 = title, 英文标题 = title, 中文内容 = text, 英文内容 = text, 发布时间 = DateTime.UtcNow };
                Notices.Add(n);
                foreach (Account a in accounts.Values.Where(x => x.GsLink != null))
                {
                    GsSend(a.GsLink, MsgType.S2C_公告更新, new List<Notice>() { n });
                }
                Lamp(走马灯模板枚举.临时公告, title);
            }
        }

        /// <summary>
        /// The marquee (ResLamp 122101): one line of a 走马灯模板枚举 template to every online player.
        /// </summary>
        public void Lamp(走马灯模板枚举 type, params string[] args)
        {
            lock (stateLock)
            {
                ResLampMessage lamp = new ResLampMessage() { Lamp = new LampMessageInfo() { LampType = (int)type, Params = args.ToList() } };
                foreach (Account a in accounts.Values.Where(x => x.Session != null))
                {
                    a.Session.Send(lamp);
                }
            }
        }

        /// <summary>
        /// Forced logout on the second link (S2C_账号注销结果, DaemonSystem): every player gets the reason.
        /// </summary>
        public void Kick(账号注销结果 reason)
        {
            lock (stateLock)
            {
                foreach (Account a in accounts.Values.Where(x => x.GsLink != null))
                {
                    GsSend(a.GsLink, MsgType.S2C_账号注销结果, (int)reason);
                }
            }
        }
    }
}
