/*
 * Fieldless message: writing a fresh instance produces no bytes, and any fields that arrive when
 * reading are stored in extensionObject, since none are declared here.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NewbieCeremonyQuest")]
    public partial class NewbieCeremonyQuest : global::ProtoBuf.IExtensible
    {
        public NewbieCeremonyQuest() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
