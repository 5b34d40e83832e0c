/*
 * A message with no fields, so it serializes to zero bytes unless unknown fields were kept in its
 * extension object; sending it is its whole content.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CheckAllianceBattleState")]
    public partial class CheckAllianceBattleState : global::ProtoBuf.IExtensible
    {
        public CheckAllianceBattleState() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
