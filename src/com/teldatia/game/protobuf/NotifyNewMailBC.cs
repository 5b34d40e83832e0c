/*
 * Message with no fields of its own; a new instance writes zero bytes, and any fields received for
 * it are held only in extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NotifyNewMailBC")]
    public partial class NotifyNewMailBC : global::ProtoBuf.IExtensible
    {
        public NotifyNewMailBC() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
