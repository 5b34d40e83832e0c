/*
 * Response message pairing a repeated field of GetObjClass entries at tag 1 with an optional
 * 32-bit counter at tag 2. protobuf-net appends the list entries through the getter, and unknown
 * tags stay in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetCFRewardRes")]
    public partial class GetCFRewardRes : global::ProtoBuf.IExtensible
    {
        public GetCFRewardRes() {}

        /// <summary>
        /// Readonly and never null. Merging into an existing instance appends decoded entries after
        /// the ones it already has.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _itemList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> itemList
        {
            get { return _itemList; }
        }

        /// <summary>
        /// Skipped on write when 0, so a counter of 0 and a missing tag 2 decode alike.
        /// </summary>
        private int _nowClickCount = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"nowClickCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int nowClickCount
        {
            get { return _nowClickCount; }
            set { _nowClickCount = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
