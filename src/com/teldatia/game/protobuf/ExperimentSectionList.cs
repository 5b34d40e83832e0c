/*
 * Declares a protobuf-net message with no fields; it serializes to zero bytes, and unknown fields
 * read into it are held in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExperimentSectionList")]
    public partial class ExperimentSectionList : global::ProtoBuf.IExtensible
    {
        public ExperimentSectionList() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
