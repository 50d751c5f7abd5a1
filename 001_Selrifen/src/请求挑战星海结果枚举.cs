// The legacy star-ocean challenge reply (protobuf int).
public enum 请求挑战星海结果枚举
{
    成功
}
