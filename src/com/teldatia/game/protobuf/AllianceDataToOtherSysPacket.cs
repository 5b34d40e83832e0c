/*
 * Empty protobuf-net message contract with no declared members, so its encoded body is empty apart
 * from any unknown fields kept in the extension object for round-tripping.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllianceDataToOtherSysPacket")]
    public partial class AllianceDataToOtherSysPacket : global::ProtoBuf.IExtensible
    {
        public AllianceDataToOtherSysPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
