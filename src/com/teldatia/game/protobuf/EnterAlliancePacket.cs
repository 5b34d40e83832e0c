/*
 * Defines EnterAlliancePacket, a protobuf-net message that declares no fields. Serializing an
 * instance yields an empty payload unless unknown fields were kept from an earlier read.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EnterAlliancePacket")]
    public partial class EnterAlliancePacket : global::ProtoBuf.IExtensible
    {
        public EnterAlliancePacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
