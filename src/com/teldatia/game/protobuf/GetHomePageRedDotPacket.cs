/*
 * A protobuf-net contract with no declared fields; it encodes to zero bytes unless extensionObject
 * holds unknown fields kept from earlier input.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetHomePageRedDotPacket")]
    public partial class GetHomePageRedDotPacket : global::ProtoBuf.IExtensible
    {
        public GetHomePageRedDotPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
