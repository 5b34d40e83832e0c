/*
 * A message with no fields of its own, so it serializes to an empty payload. Any unknown fields
 * received are kept through the extension object below.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"VIPResetBC")]
    public partial class VIPResetBC : global::ProtoBuf.IExtensible
    {
        public VIPResetBC() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
