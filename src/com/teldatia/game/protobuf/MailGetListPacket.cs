/*
 * Contract without declared fields: its body is empty on write, and any fields present on read are
 * stored only in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MailGetListPacket")]
    public partial class MailGetListPacket : global::ProtoBuf.IExtensible
    {
        public MailGetListPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
