/*
 * Declares an empty protobuf-net message with no members; it serializes to nothing but the unknown
 * fields that extensionObject keeps between reads and writes.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WuDouBuyChallenge")]
    public partial class WuDouBuyChallenge : global::ProtoBuf.IExtensible
    {
        public WuDouBuyChallenge() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
