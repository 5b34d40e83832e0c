/*
 * An empty protobuf-net message with no fields, so it serializes to zero bytes. Any fields a
 * sender includes are held in the extension object below.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"VIPDetailPacket")]
    public partial class VIPDetailPacket : global::ProtoBuf.IExtensible
    {
        public VIPDetailPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
