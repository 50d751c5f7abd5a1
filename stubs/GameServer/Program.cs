// Stand-in for the game server: the console program. It reads its ports from the client's own server-list setting
// (StreamingAssets/ServerList.json: "port" for the main link, "gsport" for the second link, "download" the address it
// serves error.txt on), or from the command line (GameServer [port [gsport]]), and runs until stdin closes. Console
// commands: crossday, drop, kick [reason], notice TITLE|TEXT, mail LOGIN|TITLE|TEXT|ITEMS, maintenance [TEXT], quit.
using System;
using System.IO;
using System.Text.Json;

namespace LocalServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            JsonElement server = JsonDocument.Parse(File.ReadAllText(UnityEngine.Application.streamingAssetsPath + "/ServerList.json"))
                .RootElement.GetProperty("data").GetProperty("list")[0];
            int port = args.Length > 0 ? int.Parse(args[0]) : int.Parse(server.GetProperty("port").GetString());
            int gsPort = args.Length > 1 ? int.Parse(args[1]) : int.Parse(server.GetProperty("gsport").GetString());
            JsonElement download;
            GameServer s = new GameServer(port, gsPort, server.TryGetProperty("download", out download) ? download.GetString() : null);
            s.Start();
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                string[] cmd = line.Trim().Split(new[] { ' ' }, 2);
                switch (cmd[0])
                {
                    case "crossday": s.CrossDay(); break;
                    case "drop": s.Drop(); break;
                    case "kick": s.Kick(cmd.Length > 1 ? (RalsaRa.账号注销结果)int.Parse(cmd[1]) : RalsaRa.账号注销结果.账号其他地方登录); break;
                    case "notice":
                        string[] n = (cmd.Length > 1 ? cmd[1] : "").Split('|');
                        s.AddNotice(n[0], n.Length > 1 ? n[1] : n[0]);
                        break;
                    case "mail":
                        string[] mail = (cmd.Length > 1 ? cmd[1] : "").Split('|');
                        s.SendMail(mail[0], mail.Length > 1 ? mail[1] : "", mail.Length > 2 ? mail[2] : "", mail.Length > 3 ? mail[3] : "");
                        break;
                    case "maintenance": s.Maintenance = cmd.Length > 1 ? cmd[1] : null; break;
                    case "": break;
                    default: GameServer.Log("commands: crossday, drop, kick [reason], notice TITLE|TEXT, mail LOGIN|TITLE|TEXT|ITEMS, maintenance [TEXT], quit"); break;
                }
            }
            s.Stop();
            return 0;
        }
    }
}
