/*
 * Defines a protobuf-net message with no declared fields, so it carries nothing but whatever
 * unknown fields its extension buffer picked up during decoding.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BBQGetFriendListPacket")]
    public partial class BBQGetFriendListPacket : global::ProtoBuf.IExtensible
    {
        public BBQGetFriendListPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
