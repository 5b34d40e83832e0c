/*
 * Defines DailyRewardPacket, a protobuf-net message with no fields of its own. It serializes to an
 * empty payload unless unknown fields were kept in extensionObject during an earlier read.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DailyRewardPacket")]
    public partial class DailyRewardPacket : global::ProtoBuf.IExtensible
    {
        public DailyRewardPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
