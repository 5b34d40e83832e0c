/*
 * Declares a protobuf-net contract with no fields; encoding writes only unknown fields that an
 * earlier decode stored in the extension buffer.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyChallengePacket")]
    public partial class BuyChallengePacket : global::ProtoBuf.IExtensible
    {
        public BuyChallengePacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
