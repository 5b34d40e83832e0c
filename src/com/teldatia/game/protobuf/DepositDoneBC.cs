/*
 * Defines DepositDoneBC, a protobuf-net message with no fields of its own. An instance encodes to
 * zero bytes unless extension data from an earlier read is present.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DepositDoneBC")]
    public partial class DepositDoneBC : global::ProtoBuf.IExtensible
    {
        public DepositDoneBC() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
