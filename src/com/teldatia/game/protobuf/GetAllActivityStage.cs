/*
 * Request message that declares no data members; it goes on the wire as an empty body plus any
 * unknown fields held by the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAllActivityStage")]
    public partial class GetAllActivityStage : global::ProtoBuf.IExtensible
    {
        public GetAllActivityStage() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
