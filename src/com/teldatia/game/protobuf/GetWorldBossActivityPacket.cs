/*
 * A protobuf-net message with no fields; serializing it yields zero bytes unless the extension
 * object holds unknown fields carried over from a previous read.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetWorldBossActivityPacket")]
    public partial class GetWorldBossActivityPacket : global::ProtoBuf.IExtensible
    {
        public GetWorldBossActivityPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
