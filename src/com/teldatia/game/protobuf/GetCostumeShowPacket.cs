/*
 * A protobuf-net contract with no declared fields, so it encodes to zero bytes unless
 * extensionObject holds unknown fields from earlier input, which are written back out.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetCostumeShowPacket")]
    public partial class GetCostumeShowPacket : global::ProtoBuf.IExtensible
    {
        public GetCostumeShowPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
