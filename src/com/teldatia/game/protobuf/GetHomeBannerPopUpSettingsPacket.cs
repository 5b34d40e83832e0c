/*
 * A protobuf-net contract with no declared fields, so its encoded form is empty except for unknown
 * fields that extensionObject kept from earlier input.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetHomeBannerPopUpSettingsPacket")]
    public partial class GetHomeBannerPopUpSettingsPacket : global::ProtoBuf.IExtensible
    {
        public GetHomeBannerPopUpSettingsPacket() {}


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
