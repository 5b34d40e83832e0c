/*
 * A protobuf-net contract with no declared fields, encoding to zero bytes except for unknown
 * fields that extensionObject retained.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetLoginRewardPacket")]
    public partial class GetLoginRewardPacket : global::ProtoBuf.IExtensible
    {
        public GetLoginRewardPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
