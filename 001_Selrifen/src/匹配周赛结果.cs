// The legacy weekly match reply (protobuf int).
public enum 匹配周赛结果
{
    成功,
    成功进入匹配
}
