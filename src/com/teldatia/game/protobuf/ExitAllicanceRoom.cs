/*
 * Declares a protobuf-net message with no fields, so an instance serializes to zero bytes; any
 * fields met while reading are stored in the extension object and written back out.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExitAllicanceRoom")]
    public partial class ExitAllicanceRoom : global::ProtoBuf.IExtensible
    {
        public ExitAllicanceRoom() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
