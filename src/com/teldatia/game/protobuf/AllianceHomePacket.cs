/*
 * Empty protobuf-net message with no declared members; its encoded form holds nothing beyond
 * unknown fields preserved through the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllianceHomePacket")]
    public partial class AllianceHomePacket : global::ProtoBuf.IExtensible
    {
        public AllianceHomePacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
