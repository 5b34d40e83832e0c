/*
 * Has no fields, so it serializes to nothing. Incoming unknown fields are stored in
 * extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetRefreshTime")]
    public partial class GetRefreshTime : global::ProtoBuf.IExtensible
    {
        public GetRefreshTime() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
