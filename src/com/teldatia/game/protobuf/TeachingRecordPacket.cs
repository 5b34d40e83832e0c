/*
 * Declares a protobuf-net message with no fields. It serializes to no bytes except for unknown
 * fields kept in extensionObject from an earlier read.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeachingRecordPacket")]
    public partial class TeachingRecordPacket : global::ProtoBuf.IExtensible
    {
        public TeachingRecordPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
