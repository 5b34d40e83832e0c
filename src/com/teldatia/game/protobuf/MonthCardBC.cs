/*
 * Message with no declared fields; an instance serializes to an empty payload unless unknown
 * fields read earlier were kept in extensionObject and are written back.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MonthCardBC")]
    public partial class MonthCardBC : global::ProtoBuf.IExtensible
    {
        public MonthCardBC() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
