/*
 * Empty protobuf-net message named CeremonyQuest that declares no members, so a serialized
 * instance is zero bytes and any fields it receives are kept only in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CeremonyQuest")]
    public partial class CeremonyQuest : global::ProtoBuf.IExtensible
    {
        public CeremonyQuest() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
