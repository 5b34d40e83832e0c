/*
 * Carries one nested TeamClass and two repeated lists, of PVPListClass and WuDouWeekRankClass
 * entries, as protobuf-net fields 1 to 3. The lists are created with the object and filled by
 * appending, while team stays null unless field 1 was present.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WuDouHomeRes")]
    public partial class WuDouHomeRes : global::ProtoBuf.IExtensible
    {
        public WuDouHomeRes() {}

        /// <summary>
        /// DefaultValue(null) means a null team is simply not written; readers must check for null
        /// before use.
        /// </summary>
        private TeamClass _team = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"team", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public TeamClass team
        {
            get { return _team; }
            set { _team = value; }
        }

        private readonly global::System.Collections.Generic.List<PVPListClass> _topList = new global::System.Collections.Generic.List<PVPListClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"topList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PVPListClass> topList
        {
            get { return _topList; }
        }

        /// <summary>
        /// weekRanking and topList are separate lists with different element types; each decodes
        /// only from its own field number.
        /// </summary>
        private readonly global::System.Collections.Generic.List<WuDouWeekRankClass> _weekRanking = new global::System.Collections.Generic.List<WuDouWeekRankClass>();
        [global::ProtoBuf.ProtoMember(3, Name=@"weekRanking", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<WuDouWeekRankClass> weekRanking
        {
            get { return _weekRanking; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
