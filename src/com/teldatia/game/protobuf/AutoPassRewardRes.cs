/*
 * Declares an empty protobuf-net contract, so encoding writes nothing unless decoding earlier
 * stored unknown fields in its extension buffer, which are written back out.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AutoPassRewardRes")]
    public partial class AutoPassRewardRes : global::ProtoBuf.IExtensible
    {
        public AutoPassRewardRes() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
