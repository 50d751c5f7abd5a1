// Stand-in for UnityEngine.Ping: no network here, so only a loopback address answers (time 0); any other fails (time -1).
using System.Net;

namespace UnityEngine
{
    public sealed class Ping
    {
        public Ping(string address)
        {
            ip = address;
            time = IPAddress.TryParse(address, out var a) && IPAddress.IsLoopback(a) ? 0 : -1;
        }
        public string ip { get; }
        public int time { get; }
        public bool isDone => true;
    }
}
