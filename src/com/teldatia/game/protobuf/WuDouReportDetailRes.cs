/*
 * Holds four repeated fields, each a list of nested messages: two of WuDouResultRecord (tags 1 and
 * 3) and two of FriendTeamClass (tags 2 and 4). protobuf-net reads and writes them through the
 * ProtoContract and ProtoMember attributes. The lists are created with the object and have no
 * setters, so the serializer and callers fill them in place.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WuDouReportDetailRes")]
    public partial class WuDouReportDetailRes : global::ProtoBuf.IExtensible
    {
        public WuDouReportDetailRes() {}

        /// <summary>
        /// Read-only and never null: protobuf-net adds each decoded element to this list. Decoding
        /// into an instance that already holds records appends to them instead of replacing them,
        /// and an empty list writes no bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<WuDouResultRecord> _enemyTeamRecord = new global::System.Collections.Generic.List<WuDouResultRecord>();
        [global::ProtoBuf.ProtoMember(1, Name=@"enemyTeamRecord", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<WuDouResultRecord> enemyTeamRecord
        {
            get { return _enemyTeamRecord; }
        }

        private readonly global::System.Collections.Generic.List<FriendTeamClass> _myTeam = new global::System.Collections.Generic.List<FriendTeamClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"myTeam", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<FriendTeamClass> myTeam
        {
            get { return _myTeam; }
        }

        private readonly global::System.Collections.Generic.List<WuDouResultRecord> _myTeamRecord = new global::System.Collections.Generic.List<WuDouResultRecord>();
        [global::ProtoBuf.ProtoMember(3, Name=@"myTeamRecord", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<WuDouResultRecord> myTeamRecord
        {
            get { return _myTeamRecord; }
        }

        private readonly global::System.Collections.Generic.List<FriendTeamClass> _targetTeam = new global::System.Collections.Generic.List<FriendTeamClass>();
        [global::ProtoBuf.ProtoMember(4, Name=@"targetTeam", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<FriendTeamClass> targetTeam
        {
            get { return _targetTeam; }
        }

        /// <summary>
        /// Created by Extensible.GetExtensionObject only when asked with createIfMissing true. It
        /// keeps fields with tags this class does not declare, so a re-serialized message still
        /// carries them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
