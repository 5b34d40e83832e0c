/*
 * Request message that declares no data members; it serializes to an empty body plus any unknown
 * fields held in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAllWholeServerReward")]
    public partial class GetAllWholeServerReward : global::ProtoBuf.IExtensible
    {
        public GetAllWholeServerReward() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
