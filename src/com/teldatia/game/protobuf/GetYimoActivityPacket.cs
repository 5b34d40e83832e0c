/*
 * A protobuf-net message with no declared fields, the same shape as GetWorldBossActivityPacket;
 * both encode to an empty body when no extension data is held.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetYimoActivityPacket")]
    public partial class GetYimoActivityPacket : global::ProtoBuf.IExtensible
    {
        public GetYimoActivityPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
