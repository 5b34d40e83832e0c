/*
 * Declares an empty protobuf-net contract; its only state is the extension buffer that preserves
 * unknown fields across a decode and re-encode.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyExtraCountPacket")]
    public partial class BuyExtraCountPacket : global::ProtoBuf.IExtensible
    {
        public BuyExtraCountPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
