// Stand-in for the game server: listens on loopback for the client's main link (Networker framing, the project's
// Message classes) and its second link (RalsaRa LinkInClient), keeps every account in memory and answers each request.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Selrifen.NetWorker;

namespace LocalServer
{
    public partial class GameServer
    {
        static readonly object logLock = new object();
        readonly object stateLock = new object();
        readonly int nwPort, gsPort;
        TcpListener nwListener, gsListener;
        System.Threading.Timer clock;
        readonly Dictionary<int, Type> requests = new Dictionary<int, Type>();
        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        readonly List<Session> sessions = new List<Session>();
        long nextPlayerId = 10001;
        public Random Rand = new Random();

        public GameServer(int nwPort, int gsPort)
        {
            this.nwPort = nwPort;
            this.gsPort = gsPort;
            foreach (Type t in typeof(Message).Assembly.GetTypes())
            {
                if (!t.IsAbstract && t.IsSubclassOf(typeof(Message)) && t.Name.StartsWith("Req") && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    requests[((Message)Activator.CreateInstance(t)).GetId()] = t;
                }
            }
            Tables.Load();
        }

        public static void Log(string line)
        {
            lock (logLock)
            {
                Console.WriteLine(line);
            }
        }

        public static int Now
        {
            get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
        }

        public void Start()
        {
            nwListener = new TcpListener(IPAddress.Loopback, nwPort);
            nwListener.Start();
            gsListener = new TcpListener(IPAddress.Loopback, gsPort);
            gsListener.Start();
            new Thread(() => Accept(nwListener, s => new Thread(() => Serve(new Session(s))) { IsBackground = true }.Start())) { IsBackground = true }.Start();
            new Thread(() => Accept(gsListener, AcceptGs)) { IsBackground = true }.Start();
            clock = new System.Threading.Timer(_ => Tick(), null, 1000, 1000);
            Log("game server on 127.0.0.1:" + nwPort + ", second link on 127.0.0.1:" + gsPort);
        }

        public void Stop()
        {
            clock?.Dispose();
            nwListener?.Stop();
            gsListener?.Stop();
            Drop();
        }

        void Accept(TcpListener listener, Action<Socket> serve)
        {
            while (true)
            {
                Socket s;
                try { s = listener.AcceptSocket(); }
                catch (Exception) { return; }
                s.NoDelay = true;
                serve(s);
            }
        }

        void Serve(Session s)
        {
            lock (stateLock)
            {
                sessions.Add(s);
            }
            Log("link from " + s.Peer);
            int id;
            ByteBuffer body;
            while (s.Read(out id, out body))
            {
                Type t;
                if (!requests.TryGetValue(id, out t))
                {
                    Log("<- " + id + " (unknown id, ignored)");
                    continue;
                }
                Message msg = (Message)Activator.CreateInstance(t);
                try
                {
                    msg.ReadBuff(body);
                    Log("<- " + id + " " + t.Name + " " + msg);
                    lock (stateLock)
                    {
                        Handle(s, msg);
                    }
                }
                catch (Exception e)
                {
                    Log("!! " + id + " " + t.Name + ": " + e);
                }
            }
            lock (stateLock)
            {
                sessions.Remove(s);
                if (s.Account != null && s.Account.Session == s)
                {
                    s.Account.Session = null;
                    s.Account.Dropped = !s.Quit;
                }
            }
            s.Close();
            Log("link from " + s.Peer + " closed");
        }

        // once a second: a new day at local midnight, vitality recovery
        void Tick()
        {
            lock (stateLock)
            {
                if (DateTime.Now.Date != day)
                {
                    CrossDay();
                }
                foreach (Account a in accounts.Values)
                {
                    RecoverVitality(a);
                }
            }
        }

        DateTime day = DateTime.Now.Date;

        /// <summary>
        /// Starts a new day for every account and tells the online clients (100103 and the reset state).
        /// </summary>
        public void CrossDay()
        {
            lock (stateLock)
            {
                day = DateTime.Now.Date;
                foreach (Account a in accounts.Values)
                {
                    NewDay(a);
                    if (a.Session != null)
                    {
                        Count(a, 任务枚举.登录游戏);
                        a.Session.Send(new ResCrossDayMessage());
                        SendDaily(a.Session, a);
                    }
                }
            }
        }

        /// <summary>
        /// Closes every client link on both ports, as a server going down would (the client reconnects).
        /// </summary>
        public void Drop()
        {
            lock (stateLock)
            {
                foreach (Session s in sessions.ToArray())
                {
                    s.Close();
                }
                foreach (Account a in accounts.Values)
                {
                    if (a.GsLink != null)
                    {
                        a.GsLink.断开("drop");
                        a.GsLink = null;
                    }
                }
            }
        }

        public Account Find(string login)
        {
            lock (stateLock)
            {
                Account a;
                accounts.TryGetValue(login, out a);
                return a;
            }
        }
    }
}
