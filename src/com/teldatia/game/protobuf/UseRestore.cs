/*
 * A protobuf-net message with no declared fields; its encoded form is empty except for any unknown
 * fields carried through the extension store.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UseRestore")]
    public partial class UseRestore : global::ProtoBuf.IExtensible
    {
        public UseRestore() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
