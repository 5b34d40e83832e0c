/*
 * Declares a protobuf-net message with no fields, so its encoded body is empty unless unknown
 * fields from an earlier read were kept in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetWearCostumePacket")]
    public partial class GetWearCostumePacket : global::ProtoBuf.IExtensible
    {
        public GetWearCostumePacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
