/*
 * Defines an empty protobuf message that declares no members, so the only data it can ever write
 * back out is extension data it received.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuySkillPacket")]
    public partial class BuySkillPacket : global::ProtoBuf.IExtensible
    {
        public BuySkillPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
