/*
 * A protobuf-net message with no declared fields; it serializes to zero bytes unless it holds
 * unknown fields read from elsewhere, which the extension store keeps.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpGoddessMoodPacket")]
    public partial class UpGoddessMoodPacket : global::ProtoBuf.IExtensible
    {
        public UpGoddessMoodPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
