/*
 * Declares a protobuf-net message with no fields of its own, so a new instance serializes to zero
 * bytes. Only unknown fields kept in its extension object during decoding would be written back.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AdsRewardCountPacket")]
    public partial class AdsRewardCountPacket : global::ProtoBuf.IExtensible
    {
        public AdsRewardCountPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
