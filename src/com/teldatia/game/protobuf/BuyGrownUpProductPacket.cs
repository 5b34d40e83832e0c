/*
 * Declares a protobuf-net message with no data members, so it serializes to an empty body, and any
 * fields a peer sends are kept only in the extension store.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyGrownUpProductPacket")]
    public partial class BuyGrownUpProductPacket : global::ProtoBuf.IExtensible
    {
        public BuyGrownUpProductPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
