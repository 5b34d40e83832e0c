/*
 * Empty protobuf-net message with no declared members; encoding it produces no field bytes beyond
 * unknown fields kept in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllianceLogPacket")]
    public partial class AllianceLogPacket : global::ProtoBuf.IExtensible
    {
        public AllianceLogPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
