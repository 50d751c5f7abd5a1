// The legacy treasury match reply (protobuf int).
public enum 匹配金库结果
{
    成功,
    成功进入匹配,
    超时,
    胜利次数到上限,
    匹配取消
}
