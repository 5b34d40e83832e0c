/*
 * Declares no fields, so protobuf-net encodes an instance as zero bytes. Any fields it does not
 * know that arrive on the wire are held in the extension slot.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RefreshIntegralBoxPacket")]
    public partial class RefreshIntegralBoxPacket : global::ProtoBuf.IExtensible
    {
        public RefreshIntegralBoxPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
