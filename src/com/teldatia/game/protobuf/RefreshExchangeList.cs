/*
 * Has no declared fields, so protobuf-net writes it as an empty message; its only state is the
 * extension slot for undeclared fields.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RefreshExchangeList")]
    public partial class RefreshExchangeList : global::ProtoBuf.IExtensible
    {
        public RefreshExchangeList() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
