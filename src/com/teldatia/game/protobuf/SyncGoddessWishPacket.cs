/*
 * Declares a protobuf-net message with no fields, so it serializes to no bytes unless unknown
 * fields were read into extensionObject and are written back.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncGoddessWishPacket")]
    public partial class SyncGoddessWishPacket : global::ProtoBuf.IExtensible
    {
        public SyncGoddessWishPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
