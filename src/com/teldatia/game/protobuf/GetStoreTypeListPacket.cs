/*
 * Has no members except the extension hook, so it encodes to an empty body. Unknown fields from a
 * peer are kept for rewriting.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetStoreTypeListPacket")]
    public partial class GetStoreTypeListPacket : global::ProtoBuf.IExtensible
    {
        public GetStoreTypeListPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
