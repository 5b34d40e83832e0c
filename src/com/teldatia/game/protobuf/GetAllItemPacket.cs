/*
 * Request message with no data members, serialized as an empty body; any unknown fields read in
 * are kept in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAllItemPacket")]
    public partial class GetAllItemPacket : global::ProtoBuf.IExtensible
    {
        public GetAllItemPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
