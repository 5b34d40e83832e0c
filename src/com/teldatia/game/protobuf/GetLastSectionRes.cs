/*
 * A protobuf-net message with two repeated fields: receiveStarReward, a list of ints at tag 1, and
 * sectionStateList, a list of SectionStateClass nested messages at tag 2.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetLastSectionRes")]
    public partial class GetLastSectionRes : global::ProtoBuf.IExtensible
    {
        public GetLastSectionRes() {}

        /// <summary>
        /// Written unpacked, one 0x08 key per value; for example {1, 3} encodes as 0x08 0x01 0x08
        /// 0x03, and duplicates are kept.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _receiveStarReward = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"receiveStarReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> receiveStarReward
        {
            get { return _receiveStarReward; }
        }

        /// <summary>
        /// Both lists are readonly and getter-only, so they are never null and decoding adds to
        /// them rather than replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SectionStateClass> _sectionStateList = new global::System.Collections.Generic.List<SectionStateClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"sectionStateList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SectionStateClass> sectionStateList
        {
            get { return _sectionStateList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
