/*
 * Declares no fields, so an instance encodes to zero bytes. Any fields decoded into it are parked
 * in extensionObject rather than dropped.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetOpenSystemIDPacket")]
    public partial class GetOpenSystemIDPacket : global::ProtoBuf.IExtensible
    {
        public GetOpenSystemIDPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
