/*
 * Carries a single PVPListClass in myRankList, a 64-bit rank_endDate, and a repeated list of
 * PVPListClass entries, as fields 1 to 3 of a protobuf-net message.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetYimoRankListRes")]
    public partial class GetYimoRankListRes : global::ProtoBuf.IExtensible
    {
        public GetYimoRankListRes() {}

        /// <summary>
        /// This is null unless field 1 is present. The elements of rankList use the same type, so
        /// the single entry and the list entries share one layout.
        /// </summary>
        private PVPListClass _myRankList = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"myRankList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PVPListClass myRankList
        {
            get { return _myRankList; }
            set { _myRankList = value; }
        }

        /// <summary>
        /// This is omitted when 0 and read back as 0 when missing, so 0 is the only value the
        /// receiver cannot tell apart from absence.
        /// </summary>
        private long _rank_endDate = default(long);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rank_endDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long rank_endDate
        {
            get { return _rank_endDate; }
            set { _rank_endDate = value; }
        }

        private readonly global::System.Collections.Generic.List<PVPListClass> _rankList = new global::System.Collections.Generic.List<PVPListClass>();
        [global::ProtoBuf.ProtoMember(3, Name=@"rankList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PVPListClass> rankList
        {
            get { return _rankList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
