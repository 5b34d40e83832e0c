/*
 * Response message that declares no data members; on the wire it is empty apart from unknown
 * fields held in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAllEquipRes")]
    public partial class GetAllEquipRes : global::ProtoBuf.IExtensible
    {
        public GetAllEquipRes() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
