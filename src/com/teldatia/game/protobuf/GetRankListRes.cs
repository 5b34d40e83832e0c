/*
 * Carries three independent repeated lists of nested messages: AllianceRankClass at tag 1,
 * RankClass at tag 2 and WorldBossRankClass at tag 3. Nothing in the type ties the lists together,
 * so any of them may be empty. Unknown fields are held in extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetRankListRes")]
    public partial class GetRankListRes : global::ProtoBuf.IExtensible
    {
        public GetRankListRes() {}

        /// <summary>
        /// Tag 1, prefix byte 0x0A per element. The list is readonly, so decoded entries are
        /// appended rather than replacing it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<AllianceRankClass> _alliacneList = new global::System.Collections.Generic.List<AllianceRankClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"alliacneList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<AllianceRankClass> alliacneList
        {
            get { return _alliacneList; }
        }

        private readonly global::System.Collections.Generic.List<RankClass> _rankList = new global::System.Collections.Generic.List<RankClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"rankList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<RankClass> rankList
        {
            get { return _rankList; }
        }

        /// <summary>
        /// Tag 3, prefix byte 0x1A per element. An empty list contributes no bytes to the message.
        /// </summary>
        private readonly global::System.Collections.Generic.List<WorldBossRankClass> _worldBossList = new global::System.Collections.Generic.List<WorldBossRankClass>();
        [global::ProtoBuf.ProtoMember(3, Name=@"worldBossList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<WorldBossRankClass> worldBossList
        {
            get { return _worldBossList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
