/*
 * Defines a protobuf-net message with no declared fields, so its payload is empty apart from
 * unknown fields kept in the extension buffer.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyEnergyPacket")]
    public partial class BuyEnergyPacket : global::ProtoBuf.IExtensible
    {
        public BuyEnergyPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
