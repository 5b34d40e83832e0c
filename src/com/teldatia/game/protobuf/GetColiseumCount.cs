/*
 * Request message that declares no data members; it serializes to an empty body apart from unknown
 * fields in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetColiseumCount")]
    public partial class GetColiseumCount : global::ProtoBuf.IExtensible
    {
        public GetColiseumCount() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
