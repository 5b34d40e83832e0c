/*
 * Declares a protobuf-net message with no members, so an instance serialises to an empty body
 * apart from any unknown fields kept in extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetAllianceBattleParameter")]
    public partial class SetAllianceBattleParameter : global::ProtoBuf.IExtensible
    {
        public SetAllianceBattleParameter() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
