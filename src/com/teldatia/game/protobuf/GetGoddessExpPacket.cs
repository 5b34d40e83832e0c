/*
 * A protobuf-net contract with no declared fields; it serializes to nothing beyond any unknown
 * fields that extensionObject retained from earlier input.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetGoddessExpPacket")]
    public partial class GetGoddessExpPacket : global::ProtoBuf.IExtensible
    {
        public GetGoddessExpPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
