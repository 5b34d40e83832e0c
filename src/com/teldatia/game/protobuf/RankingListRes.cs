/*
 * Carries the RankingListRes reply, a single repeated list of PVPListClass messages at field 1,
 * with unknown fields kept for re-encoding.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankingListRes")]
    public partial class RankingListRes : global::ProtoBuf.IExtensible
    {
        public RankingListRes() {}

        /// <summary>
        /// Elements go on the wire in list order, and that order is kept on read. An empty list
        /// writes nothing, and reading appends to any existing entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PVPListClass> _rankingList = new global::System.Collections.Generic.List<PVPListClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"rankingList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PVPListClass> rankingList
        {
            get { return _rankingList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
