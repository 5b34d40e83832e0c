/*
 * Declares a protobuf-net message with no fields of its own, so it serialises to zero bytes unless
 * unknown fields were captured in its extension store.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SendBoxPacket")]
    public partial class SendBoxPacket : global::ProtoBuf.IExtensible
    {
        public SendBoxPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
