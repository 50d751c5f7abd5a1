using System;
using ProtoBuf;

[Serializable]
[ProtoContract]
public class IPitem
{
    [ProtoMember(1)]
    public string IP;
    [ProtoMember(2)]
    public string IPV6;
    [ProtoMember(3)]
    public int PORT;
}
