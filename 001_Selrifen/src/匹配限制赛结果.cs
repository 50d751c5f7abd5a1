// The legacy magic-box match reply (protobuf int).
public enum 匹配限制赛结果
{
    成功,
    成功进入匹配
}
