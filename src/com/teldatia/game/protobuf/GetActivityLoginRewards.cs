/*
 * Request message with no data members; protobuf-net serializes it as an empty body, keeping any
 * unknown fields it reads in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetActivityLoginRewards")]
    public partial class GetActivityLoginRewards : global::ProtoBuf.IExtensible
    {
        public GetActivityLoginRewards() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
