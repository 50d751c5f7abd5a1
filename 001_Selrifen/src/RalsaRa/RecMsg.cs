/*
 * Keeps one received message's type and payload stream together.
 */
using System.IO;

namespace RalsaRa
{
    public class RecMsg
    {
        public ushort type;//消息类型
        public MemoryStream ms;//消息数据
    }
}
