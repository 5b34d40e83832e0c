/*
 * Wraps a list of HomeGiftPackageClass entries as a protobuf message at tag 1. An empty list
 * produces an empty message.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HomeGiftPackageRes")]
    public partial class HomeGiftPackageRes : global::ProtoBuf.IExtensible
    {
        public HomeGiftPackageRes() {}

        /// <summary>
        /// Each item is encoded as a length-delimited sub-message, and items keep their wire order.
        /// The list has no setter, so clearing or adding items goes through the returned instance.
        /// </summary>
        private readonly global::System.Collections.Generic.List<HomeGiftPackageClass> _homeGiftPackageList = new global::System.Collections.Generic.List<HomeGiftPackageClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"homeGiftPackageList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<HomeGiftPackageClass> homeGiftPackageList
        {
            get { return _homeGiftPackageList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
