/*
 * Defines a protobuf-net message without data members; serialization writes nothing for it except
 * unknown fields held in extensionObject from an earlier read.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WuDouHome")]
    public partial class WuDouHome : global::ProtoBuf.IExtensible
    {
        public WuDouHome() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
