// Stand-in for the game server: listens on loopback for the client's main link (Networker framing, the project's
// Message classes) and its second link (RalsaRa LinkInClient), keeps every account in memory and answers each request;
// it is also the download host of the server list (HTTP), which serves error.txt, the maintenance text.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Selrifen.NetWorker;

namespace LocalServer
{
    public partial class GameServer
    {
        static readonly object logLock = new object();
        readonly object stateLock = new object();
        readonly int nwPort, gsPort;
        readonly string download;
        TcpListener nwListener, gsListener;
        HttpListener http;
        System.Threading.Timer clock;
        readonly Dictionary<int, Type> requests = new Dictionary<int, Type>();
        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        readonly List<Session> sessions = new List<Session>();
        long nextPlayerId = 10001;
        public Random Rand = new Random();

        /// <summary>
        /// The text of error.txt on the download host, which the client shows when it cannot connect; null serves none.
        /// </summary>
        public string Maintenance;

        public GameServer(int nwPort, int gsPort, string download = null)
        {
            this.nwPort = nwPort;
            this.gsPort = gsPort;
            this.download = download;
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
            if (download != null)
            {
                http = new HttpListener();
                http.Prefixes.Add(download);
                http.Start();
                HttpListener listener = http;
                new Thread(() => ServeHttp(listener)) { IsBackground = true }.Start();
            }
            Log("game server on 127.0.0.1:" + nwPort + ", second link on 127.0.0.1:" + gsPort + (download != null ? ", download host " + download : ""));
        }

        public void Stop()
        {
            clock?.Dispose();
            nwListener?.Stop();
            gsListener?.Stop();
            http?.Close();
            Drop();
        }

        // the download host: error.txt is the maintenance text while there is one
        void ServeHttp(HttpListener listener)
        {
            while (true)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); }
                catch (Exception) { return; }
                string text = Maintenance;
                bool found = text != null && c.Request.Url.AbsolutePath == "/error.txt";
                byte[] body = Encoding.UTF8.GetBytes(found ? text : "");
                c.Response.StatusCode = found ? 200 : 404;
                c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
                Log("http " + c.Request.Url.AbsolutePath + " " + (found ? 200 : 404));
            }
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

        // once a second: a new day at local midnight (unless the console has already started it), vitality recovery
        void Tick()
        {
            lock (stateLock)
            {
                if (DateTime.Now.Date > day)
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
        /// Starts the server's next day for every account and tells the online clients (100103 and the reset state).
        /// </summary>
        public void CrossDay()
        {
            lock (stateLock)
            {
                day = day.AddDays(1);
                if (day.DayOfWeek == DayOfWeek.Monday)
                {
                    ZhousaiRanking();
                }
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
