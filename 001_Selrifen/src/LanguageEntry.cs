using ProtoBuf;

[ProtoContract]
public class LanguageEntry
{
    [ProtoMember(1)]
    public string Key;
    [ProtoMember(2)]
    public string CN;
    [ProtoMember(3)]
    public string EN;
    [ProtoMember(4)]
    public string FR;
    [ProtoMember(5)]
    public string DE;
    [ProtoMember(6)]
    public string RU;
}
