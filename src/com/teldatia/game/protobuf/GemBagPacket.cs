/*
 * Defines a protobuf-net message with no declared fields, so a new instance serializes to an empty
 * payload. Any fields a sender includes are kept only in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GemBagPacket")]
    public partial class GemBagPacket : global::ProtoBuf.IExtensible
    {
        public GemBagPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
