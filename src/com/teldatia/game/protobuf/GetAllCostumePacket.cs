/*
 * Request message with no data members, written by protobuf-net as an empty body; unknown fields
 * are retained in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAllCostumePacket")]
    public partial class GetAllCostumePacket : global::ProtoBuf.IExtensible
    {
        public GetAllCostumePacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
