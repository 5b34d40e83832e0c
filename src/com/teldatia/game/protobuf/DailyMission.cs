/*
 * A message with no fields of its own; it serializes to nothing unless unknown fields were kept in
 * its extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DailyMission")]
    public partial class DailyMission : global::ProtoBuf.IExtensible
    {
        public DailyMission() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
