/*
 * Empty protobuf-net message with no declared members, so its encoded form is empty apart from any
 * unknown fields preserved through the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AndroidSignCheckPacket")]
    public partial class AndroidSignCheckPacket : global::ProtoBuf.IExtensible
    {
        public AndroidSignCheckPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
