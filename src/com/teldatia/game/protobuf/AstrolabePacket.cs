/*
 * Declares a protobuf-net contract with no fields, so an instance encodes to an empty payload
 * apart from any unknown fields it kept from decoding.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AstrolabePacket")]
    public partial class AstrolabePacket : global::ProtoBuf.IExtensible
    {
        public AstrolabePacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
