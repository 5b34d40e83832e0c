/*
 * A contract with no declared fields: it serializes to an empty message, and any fields found
 * while reading are kept only in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InvitedList")]
    public partial class InvitedList : global::ProtoBuf.IExtensible
    {
        public InvitedList() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
