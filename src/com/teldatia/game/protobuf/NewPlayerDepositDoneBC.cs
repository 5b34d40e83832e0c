/*
 * Message with no declared fields; an instance carries nothing but its type, and it serializes to
 * an empty payload unless unknown fields were kept in extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NewPlayerDepositDoneBC")]
    public partial class NewPlayerDepositDoneBC : global::ProtoBuf.IExtensible
    {
        public NewPlayerDepositDoneBC() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
