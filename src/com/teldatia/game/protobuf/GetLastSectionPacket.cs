/*
 * A protobuf-net contract with no declared fields; its encoding is empty apart from unknown fields
 * that extensionObject kept.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetLastSectionPacket")]
    public partial class GetLastSectionPacket : global::ProtoBuf.IExtensible
    {
        public GetLastSectionPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
