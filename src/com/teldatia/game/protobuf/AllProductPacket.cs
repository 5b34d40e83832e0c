/*
 * Declares a protobuf-net message with no fields of its own; an instance encodes to zero bytes
 * unless decoding left unknown fields in its extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllProductPacket")]
    public partial class AllProductPacket : global::ProtoBuf.IExtensible
    {
        public AllProductPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
