/*
 * Declares no fields of its own, so it serializes to an empty body. Any unrecognized fields it
 * receives are held by the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HomepageBannerPacket")]
    public partial class HomepageBannerPacket : global::ProtoBuf.IExtensible
    {
        public HomepageBannerPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
