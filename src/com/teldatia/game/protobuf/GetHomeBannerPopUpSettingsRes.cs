/*
 * A protobuf-net message with one repeated field, homeBannerPopUpSettingsList, holding
 * HomeBannerPopUpSettingsClass nested messages at tag 1; extensionObject keeps fields not declared
 * here.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetHomeBannerPopUpSettingsRes")]
    public partial class GetHomeBannerPopUpSettingsRes : global::ProtoBuf.IExtensible
    {
        public GetHomeBannerPopUpSettingsRes() {}

        /// <summary>
        /// Each element is written as tag 1 with a length prefix followed by that element's own
        /// encoding, in list order; the list starts empty and is never replaced.
        /// </summary>
        private readonly global::System.Collections.Generic.List<HomeBannerPopUpSettingsClass> _homeBannerPopUpSettingsList = new global::System.Collections.Generic.List<HomeBannerPopUpSettingsClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"homeBannerPopUpSettingsList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<HomeBannerPopUpSettingsClass> homeBannerPopUpSettingsList
        {
            get { return _homeBannerPopUpSettingsList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
