/*
 * Declares a protobuf message named BuyYimoCountPacket with no fields, so a freshly built instance
 * serializes to zero bytes.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyYimoCountPacket")]
    public partial class BuyYimoCountPacket : global::ProtoBuf.IExtensible
    {
        public BuyYimoCountPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
