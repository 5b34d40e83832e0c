/*
 * Declares nothing beyond the extension hook, so it writes an empty body. Fields it does not
 * recognize are retained for re-serialization.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetQuestionPacket")]
    public partial class GetQuestionPacket : global::ProtoBuf.IExtensible
    {
        public GetQuestionPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
