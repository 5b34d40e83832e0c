/*
 * Declares a protobuf message with no fields, so an instance encodes to zero bytes. Only fields
 * read from the wire that this type does not declare, which are kept in the extension slot, can
 * give it content.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReflashPacket")]
    public partial class ReflashPacket : global::ProtoBuf.IExtensible
    {
        public ReflashPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
