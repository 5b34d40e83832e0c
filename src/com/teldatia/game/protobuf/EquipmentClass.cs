/*
 * Defines EquipmentClass, a protobuf-net message with no fields that nests the contract enum ePos.
 * An instance serializes to an empty payload unless unknown fields were captured.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EquipmentClass")]
    public partial class EquipmentClass : global::ProtoBuf.IExtensible
    {
        public EquipmentClass() {}

        [global::ProtoBuf.ProtoContract(Name=@"ePos")]
        public enum ePos
        {
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
