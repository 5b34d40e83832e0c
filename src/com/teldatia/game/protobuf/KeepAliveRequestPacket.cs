/*
 * Declares no members, so writing it yields an empty body. Reading tolerates any incoming fields
 * by storing them in the extension object for later re-serialization.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"KeepAliveRequestPacket")]
    public partial class KeepAliveRequestPacket : global::ProtoBuf.IExtensible
    {
        public KeepAliveRequestPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
