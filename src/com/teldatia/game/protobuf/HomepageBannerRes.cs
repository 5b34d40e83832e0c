/*
 * Returns banners as a list of HomeBannerClass sub-messages at tag 1, kept in the order they
 * appear on the wire.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HomepageBannerRes")]
    public partial class HomepageBannerRes : global::ProtoBuf.IExtensible
    {
        public HomepageBannerRes() {}

        /// <summary>
        /// The list is never null. Deserializing into an existing instance appends to the items it
        /// already holds instead of replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<HomeBannerClass> _bannerList = new global::System.Collections.Generic.List<HomeBannerClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"bannerList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<HomeBannerClass> bannerList
        {
            get { return _bannerList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
