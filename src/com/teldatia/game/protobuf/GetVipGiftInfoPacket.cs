/*
 * Declares no fields, so it serializes to zero bytes. Any fields it receives are kept in
 * extensionObject and written back out.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetVipGiftInfoPacket")]
    public partial class GetVipGiftInfoPacket : global::ProtoBuf.IExtensible
    {
        public GetVipGiftInfoPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
