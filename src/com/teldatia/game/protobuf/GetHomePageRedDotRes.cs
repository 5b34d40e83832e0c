/*
 * A protobuf-net message carrying a repeated list of RedDotHomePageClass nested messages at tag 1,
 * with unknown fields kept in extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetHomePageRedDotRes")]
    public partial class GetHomePageRedDotRes : global::ProtoBuf.IExtensible
    {
        public GetHomePageRedDotRes() {}

        /// <summary>
        /// Getter-only and readonly: protobuf-net fills this instance when decoding, and callers
        /// add or clear items on it rather than assigning a new list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<RedDotHomePageClass> _homePageRedDotList = new global::System.Collections.Generic.List<RedDotHomePageClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"homePageRedDotList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<RedDotHomePageClass> homePageRedDotList
        {
            get { return _homePageRedDotList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
