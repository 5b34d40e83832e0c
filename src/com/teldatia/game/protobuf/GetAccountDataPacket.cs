/*
 * Request message with no data members, so protobuf-net writes it as an empty body; unknown fields
 * read from the wire stay in the extension object and are written back.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAccountDataPacket")]
    public partial class GetAccountDataPacket : global::ProtoBuf.IExtensible
    {
        public GetAccountDataPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
