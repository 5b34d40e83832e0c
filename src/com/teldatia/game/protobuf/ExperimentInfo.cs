/*
 * Declares a protobuf-net message with no fields, which serializes to zero bytes; unknown fields
 * read into it land in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExperimentInfo")]
    public partial class ExperimentInfo : global::ProtoBuf.IExtensible
    {
        public ExperimentInfo() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
