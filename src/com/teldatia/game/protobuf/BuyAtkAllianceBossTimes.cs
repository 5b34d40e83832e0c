/*
 * Defines a protobuf-net message with no declared fields, so an instance serializes to nothing
 * beyond unknown fields retained in its extension buffer.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyAtkAllianceBossTimes")]
    public partial class BuyAtkAllianceBossTimes : global::ProtoBuf.IExtensible
    {
        public BuyAtkAllianceBossTimes() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
