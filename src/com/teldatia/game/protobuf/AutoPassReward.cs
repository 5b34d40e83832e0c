/*
 * Defines a protobuf-net message with no declared fields; its only state is the extension buffer,
 * created on demand, that holds unknown fields read from the wire.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AutoPassReward")]
    public partial class AutoPassReward : global::ProtoBuf.IExtensible
    {
        public AutoPassReward() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
