/*
 * A protobuf-net contract with no declared fields, so it serializes to nothing beyond unknown
 * fields that extensionObject retained from earlier input.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetIntegralBoxItemPacket")]
    public partial class GetIntegralBoxItemPacket : global::ProtoBuf.IExtensible
    {
        public GetIntegralBoxItemPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
