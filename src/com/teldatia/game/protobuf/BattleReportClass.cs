/*
 * Defines a protobuf-net message with no declared fields; the only thing it can carry is unknown
 * field data held in its extension buffer.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleReportClass")]
    public partial class BattleReportClass : global::ProtoBuf.IExtensible
    {
        public BattleReportClass() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
