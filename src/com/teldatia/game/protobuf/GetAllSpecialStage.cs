/*
 * Request message with no data members, written as an empty body; unknown incoming fields are kept
 * in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAllSpecialStage")]
    public partial class GetAllSpecialStage : global::ProtoBuf.IExtensible
    {
        public GetAllSpecialStage() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
