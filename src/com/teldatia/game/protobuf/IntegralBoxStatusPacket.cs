/*
 * Declares no fields, so an instance writes an empty body. Any incoming fields are read only into
 * the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IntegralBoxStatusPacket")]
    public partial class IntegralBoxStatusPacket : global::ProtoBuf.IExtensible
    {
        public IntegralBoxStatusPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
