using ProtoBuf;

[ProtoContract]
public class Language
{
    [ProtoMember(1)]
    public LanguageEntry[] Entries;
}
