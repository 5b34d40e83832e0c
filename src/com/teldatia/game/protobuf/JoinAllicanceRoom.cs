/*
 * Field-less contract: it carries no data of its own, so its serialized body is empty unless
 * extension fields were captured during an earlier read.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"JoinAllicanceRoom")]
    public partial class JoinAllicanceRoom : global::ProtoBuf.IExtensible
    {
        public JoinAllicanceRoom() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
