/*
 * Response message that declares no data members; only unknown fields kept in the extension object
 * would appear on the wire.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAllItemRes")]
    public partial class GetAllItemRes : global::ProtoBuf.IExtensible
    {
        public GetAllItemRes() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
