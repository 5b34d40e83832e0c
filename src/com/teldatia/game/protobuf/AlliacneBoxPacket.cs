/*
 * Declares a protobuf-net message with no fields of its own, so an instance encodes to nothing
 * apart from any unknown fields held in its extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AlliacneBoxPacket")]
    public partial class AlliacneBoxPacket : global::ProtoBuf.IExtensible
    {
        public AlliacneBoxPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
