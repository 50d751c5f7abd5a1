// Stand-in for the game server: requests of the session (login, role creation, heartbeat, online state, logout).
using System.Linq;

namespace LocalServer
{
    public partial class GameServer
    {
        void Handle(Session s, Selrifen.NetWorker.Message m)
        {
            switch (m)
            {
                case ReqLoginUserForSDKMessage r: OnLogin(s, r.Name, r.Token, r.ServerId, r.Reconnect); return;
                case ReqLoginUserMessage r: OnLogin(s, r.Name, r.Password, r.ServerId, r.Reconnect); return;
                case ReqHeartMessage _: s.Send(new ResHeartMessage() { Time = Now }); return;
            }
            Account a = s.Account;
            if (a == null)
            {
                return;
            }
            switch (m)
            {
                case ReqSetPlayerNameMessage r: OnSetName(s, a, r.Name); break;
                case ReqQuitPlayerMessage _:
                    s.Quit = true;
                    s.Send(new ResQuitPlayerMessage());
                    a.Session = null;
                    s.Account = null;
                    break;
                case ReqStartOnlineMessage _: s.Away = false; break;
                case ReqStopOnlineMessage _: s.Away = true; break;
                case ReqLoadMainFinishMessage _: SendMainScreen(s, a); break;
                default: HandleFeature(s, a, m); break;
            }
            Measure(a);
        }

        void OnLogin(Session s, string login, string password, int serverId, int reconnect)
        {
            Account a;
            if (string.IsNullOrEmpty(login))
            {
                s.Send(new ResErrorMessage() { Reason = 10004 });
                return;
            }
            if (!accounts.TryGetValue(login, out a))
            {
                a = new Account() { Login = login, Password = password, PlayerId = nextPlayerId++ };
                NewAccount(a);
                accounts[login] = a;
            }
            else if (a.Password != password)
            {
                s.Send(new ResErrorMessage() { Reason = 10004 });
                return;
            }
            if (a.Session != null && a.Session != s)
            {
                a.Session.Send(new ResSubstituteMessage() { Ip = s.Peer });
                a.Session.Account = null;
            }
            bool back = reconnect == 1 || (a.Dropped && a.Name != "");
            a.Dropped = false;
            a.Session = s;
            s.Account = a;
            if (a.Day != day)
            {
                NewDay(a);
            }
            s.Send(new ResLoginUserSuccessMessage() { ServerId = serverId, Account = login, Name = a.Name, PlayerId = a.PlayerId, Reconnect = back ? 1 : 0 });
            s.Send(new ResHeartMessage() { Time = Now });
            if (a.Name != "")
            {
                s.Send(BaseInfo(a));
            }
        }

        // the name rules of CreatePlayer, checked again: 11001 too short, 11002 too long, 11003 taken,
        // 11004 sensitive word, 11005 system character
        void OnSetName(Session s, Account a, string name)
        {
            name = name ?? "";
            int len = GankTools.计算字符串显示长度(name);
            string word;
            int reason = len < 2 ? 11001 : len > 12 ? 11002
                : accounts.Values.Any(x => x != a && x.Name == name) ? 11003
                : GankTools.检查是否含有系统字符(name, out word) ? 11005 : 0;
            if (reason == 0)
            {
                WordFilter.ReplaceKeyWords(name, out word);
                reason = string.IsNullOrEmpty(word) ? 0 : 11004;
            }
            if (reason != 0 || a.Name != "" && a.Name != name)
            {
                s.Send(new ResErrorMessage() { Reason = reason != 0 ? reason : 11003 });
                return;
            }
            a.Name = name;
            s.Send(BaseInfo(a));
        }

        ResPlayerBaseInfoMessage BaseInfo(Account a)
        {
            return new ResPlayerBaseInfoMessage() { PlayerId = a.PlayerId, ShowInfo = a.Show(), Email = "", Diamond = a.Diamond, Gold = a.Gold, Dust = a.Dust };
        }
    }
}
