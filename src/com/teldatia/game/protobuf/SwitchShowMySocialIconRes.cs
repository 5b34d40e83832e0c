/*
 * Declares a protobuf-net message with no fields. Its only state is extensionObject, where the
 * serializer keeps any fields it receives so they can be written out again.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SwitchShowMySocialIconRes")]
    public partial class SwitchShowMySocialIconRes : global::ProtoBuf.IExtensible
    {
        public SwitchShowMySocialIconRes() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
