/*
 * Declares a message with no fields of its own, so it serializes to zero bytes. Any tags it reads
 * are kept in the extension store rather than dropped.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Achievement")]
    public partial class Achievement : global::ProtoBuf.IExtensible
    {
        public Achievement() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
