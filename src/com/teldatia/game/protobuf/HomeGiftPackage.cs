/*
 * An empty protobuf message with no declared fields, so it serializes to zero bytes. Any fields a
 * peer sends are kept only in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HomeGiftPackage")]
    public partial class HomeGiftPackage : global::ProtoBuf.IExtensible
    {
        public HomeGiftPackage() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
