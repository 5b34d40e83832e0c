/*
 * Declares an empty protobuf-net contract whose encoded form is zero bytes unless unknown fields
 * stored in its extension buffer during decoding are written back.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleDataResultRes")]
    public partial class BattleDataResultRes : global::ProtoBuf.IExtensible
    {
        public BattleDataResultRes() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
