/*
 * Pairs a server address with an integer ID as a protobuf contract and formats both for display.
 * The tags are 1 and 3, and tag 2 is unused.
 */
using ProtoBuf;

namespace RalsaRa
{
    /// <summary>
    /// GameServer 本地
    /// </summary>
    [ProtoContract]
    public class GSLocal
    {
        [ProtoMember(1)]
        public IPaddress address;
        [ProtoMember(3)]
        public int 唯一ID;

        /// <summary>
        /// protobuf-net can use this parameterless constructor to create an instance before it
        /// fills the tagged fields.
        /// </summary>
        public GSLocal()
        {
        }


        public GSLocal(IPaddress adrs, int ID)
        {
            this.唯一ID = ID;
            this.address = adrs;
        }

        public override string ToString()
        {
            return string.Format("[{0}]  {1}", 唯一ID, address);
        }
    }
}
