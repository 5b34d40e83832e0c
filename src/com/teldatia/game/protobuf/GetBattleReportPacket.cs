/*
 * Request message with no data members, serialized as an empty body; unknown incoming fields are
 * held in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetBattleReportPacket")]
    public partial class GetBattleReportPacket : global::ProtoBuf.IExtensible
    {
        public GetBattleReportPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
