/*
 * A protobuf-net contract with no declared fields; its encoding is empty apart from any unknown
 * fields that extensionObject kept from earlier input.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetDiamodAmount")]
    public partial class GetDiamodAmount : global::ProtoBuf.IExtensible
    {
        public GetDiamodAmount() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
