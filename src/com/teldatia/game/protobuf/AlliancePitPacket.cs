/*
 * Empty protobuf-net message with no declared members; its encoded body carries nothing beyond
 * unknown fields held in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AlliancePitPacket")]
    public partial class AlliancePitPacket : global::ProtoBuf.IExtensible
    {
        public AlliancePitPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
