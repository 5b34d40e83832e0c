/*
 * Defines a message with no fields of its own; a default instance serializes to an empty body.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PVPHomePacket")]
    public partial class PVPHomePacket : global::ProtoBuf.IExtensible
    {
        public PVPHomePacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
