/*
 * Empty contract: declaring no members, it serializes to no field bytes, and any fields met while
 * reading are parked in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"KeepAlivePacket")]
    public partial class KeepAlivePacket : global::ProtoBuf.IExtensible
    {
        public KeepAlivePacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
