/*
 * Holds a host string, port and region for protobuf and Unity serialization. A new instance starts
 * with the default host and port until these are set or decoded.
 */
using System;
using ProtoBuf;

namespace RalsaRa
{
    /// <summary>
    /// GameCoreServer 本地记录
    /// </summary>
    [System.Serializable]
    [ProtoContract]
    public class IPaddress
    {
        [ProtoMember(1)]
        public string address = "192.168.3.1";
        [ProtoMember(2)]
        public int port = 1111;
        [ProtoMember(3)]
        public 机房区域 区域;
        public override string ToString()
        {
            // Output runs region, then address, then port after a colon.
            return string.Format("{0}  {1} :{2}",区域, address, port);
        }
    }
}
