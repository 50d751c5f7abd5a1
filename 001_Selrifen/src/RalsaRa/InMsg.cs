using System.IO;

namespace RalsaRa
{
    public delegate void InMsg(LinkInClient link, MemoryStream ms);
}
