/*
 * Declares a protobuf-net message with no fields of its own; serialized output holds only whatever
 * unknown fields extensionObject kept from earlier input.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WuDouReport")]
    public partial class WuDouReport : global::ProtoBuf.IExtensible
    {
        public WuDouReport() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
