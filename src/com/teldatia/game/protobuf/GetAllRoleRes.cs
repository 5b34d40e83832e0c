/*
 * Response message with no data members; protobuf-net writes an empty body plus any unknown fields
 * from the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAllRoleRes")]
    public partial class GetAllRoleRes : global::ProtoBuf.IExtensible
    {
        public GetAllRoleRes() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
