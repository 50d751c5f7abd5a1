// Stand-in for the game server: mail. Each account keeps its mails (MailInfo as it goes on the wire); a new account gets
// the welcome mail whose title, text and sender are keys of t_emailUI, the console's "mail" command any other. List 110101
// at the main screen and when the list changes on the server's side; reading marks a mail read, claiming pays the
// attachments (110102); neither sends the list again, as the client updates its own.
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.NetWorker;

namespace LocalServer
{
    public partial class Account
    {
        public List<MailInfo> Mails = new List<MailInfo>();
    }

    public partial class GameServer
    {
        const int MailDays = 30;
        const string WelcomeGift = "[[0,200],[2,1,1302]]";
        long nextMailId = 1;

        void HandleMail(Session s, Account a, Message m)
        {
            switch (m)
            {
                case ReqReadMailMessage r:
                    MailInfo read = a.Mails.Find(x => x.MailId == r.MailId);
                    if (read != null && read.MailRead == 0)
                    {
                        read.MailRead = 1;
                    }
                    break;
                case ReqGetMailItemsMessage r: GetMailItems(s, a, a.Mails.FindAll(x => x.MailId == r.MailId)); break;
                case ReqBatchGetMailItemsMessage _: GetMailItems(s, a, a.Mails); break;
                case ReqDeleteMailMessage r: a.Mails.RemoveAll(x => x.MailId == r.MailId); break;
                case ReqBatchDeleteMailMessage _:
                    a.Mails.RemoveAll(x => !Unclaimed(x));
                    s.Send(Mails(a));
                    break;
            }
        }

        /// <summary>
        /// The console command "mail LOGIN|TITLE|TEXT|ITEMS": a mail from 系统 to an account (items as "[[type,number(,cardId)],...]").
        /// </summary>
        public void SendMail(string login, string title, string content, string items)
        {
            Account a = Find(login);
            if (a == null)
            {
                Log("no such account: " + login);
                return;
            }
            SendMail(a, title, content, "系统", items);
        }

        // title, text and sender are t_emailUI keys or plain text
        void SendMail(Account a, string title, string content, string sender, string items)
        {
            lock (stateLock)
            {
                a.Mails.Add(new MailInfo() { MailId = nextMailId++, MailTitle = title, MailContent = content, MailSender = sender, ExpireTime = Now + MailDays * 86400, Items = items ?? "" });
                a.Session?.Send(Mails(a));
            }
        }

        void Welcome(Account a)
        {
            SendMail(a, "欢迎邮件标题", "欢迎邮件内容", "系统", WelcomeGift);
        }

        ResMailsMessage Mails(Account a)
        {
            a.Mails.RemoveAll(x => x.ExpireTime <= Now);
            return new ResMailsMessage() { Mails = a.Mails.ToList() };
        }

        static bool Unclaimed(MailInfo mail)
        {
            return mail.MailGetItems == 0 && Tables.Rewards(mail.Items).Count > 0;
        }

        void GetMailItems(Session s, Account a, List<MailInfo> mails)
        {
            List<Reward> rewards = new List<Reward>();
            foreach (MailInfo mail in mails.Where(Unclaimed))
            {
                mail.MailGetItems = 1;
                mail.MailRead = 1;
                rewards.AddRange(Tables.Rewards(mail.Items));
            }
            if (rewards.Count > 0)
            {
                rewards.ForEach(r => Add(a, r));
                s.Send(new ResGetMailItemsMessage() { Rewards = rewards });
            }
        }
    }
}
