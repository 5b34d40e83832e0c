/*
 * Request message with no data members, written as an empty body; unknown fields read in are kept
 * in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAllianceBattleRank")]
    public partial class GetAllianceBattleRank : global::ProtoBuf.IExtensible
    {
        public GetAllianceBattleRank() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
