/*
 * Declares a protobuf-net message with no fields, which serializes to zero bytes; unknown fields
 * read into it go to the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExperimentVersion")]
    public partial class ExperimentVersion : global::ProtoBuf.IExtensible
    {
        public ExperimentVersion() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
