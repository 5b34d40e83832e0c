/*
 * A protobuf-net message with no fields; its serialized form is empty, and unknown fields from
 * incoming data are kept through the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetYimoState")]
    public partial class GetYimoState : global::ProtoBuf.IExtensible
    {
        public GetYimoState() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
