/*
 * Has no members of its own, so it serializes to an empty payload. Unknown incoming fields survive
 * a read and rewrite through extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetMonthInfoListPacket")]
    public partial class GetMonthInfoListPacket : global::ProtoBuf.IExtensible
    {
        public GetMonthInfoListPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
