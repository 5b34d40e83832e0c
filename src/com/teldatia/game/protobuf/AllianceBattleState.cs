/*
 * Declares a protobuf-net message of twelve optional numeric members numbered 1 to 12, all varints
 * under TwosComplement. Eleven are 32-bit integers, and startBattleTime (field 11) is the only
 * 64-bit one. A member equal to 0 is left out of the output, and on decoding any number not
 * present stays 0. Because the decoder matches members by number, reordering the properties in
 * source does not change the format, but renumbering one breaks compatibility with existing data.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllianceBattleState")]
    public partial class AllianceBattleState : global::ProtoBuf.IExtensible
    {
        public AllianceBattleState() {}

        /// <summary>
        /// Worked example: atkMemberCount 3 and bossId 7, with the rest 0, encode as 0x08 0x03 0x20
        /// 0x07, where 0x20 is (4 &lt;&lt; 3) | 0.
        /// </summary>
        private int _atkMemberCount = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"atkMemberCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int atkMemberCount
        {
            get { return _atkMemberCount; }
            set { _atkMemberCount = value; }
        }

        /// <summary>
        /// A 32-bit int, so it holds at most 2,147,483,647; larger amounts would need a change to
        /// long, which keeps the same varint wire type and field number.
        /// </summary>
        private int _bossBlood = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"bossBlood", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bossBlood
        {
            get { return _bossBlood; }
            set { _bossBlood = value; }
        }

        private int _bossGroupId = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bossGroupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bossGroupId
        {
            get { return _bossGroupId; }
            set { _bossGroupId = value; }
        }

        private int _bossId = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"bossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bossId
        {
            get { return _bossId; }
            set { _bossId = value; }
        }

        private int _bossRank = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"bossRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bossRank
        {
            get { return _bossRank; }
            set { _bossRank = value; }
        }

        /// <summary>
        /// An unset state and a state of 0 are the same on the wire, since 0 is not written.
        /// </summary>
        private int _bossState = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"bossState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bossState
        {
            get { return _bossState; }
            set { _bossState = value; }
        }

        private int _canOpenTimes = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"canOpenTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int canOpenTimes
        {
            get { return _canOpenTimes; }
            set { _canOpenTimes = value; }
        }

        /// <summary>
        /// Stored as an int rather than a bool; protobuf-net writes it as a varint only when
        /// nonzero, so 0 and absent read the same.
        /// </summary>
        private int _isAutoStart = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"isAutoStart", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isAutoStart
        {
            get { return _isAutoStart; }
            set { _isAutoStart = value; }
        }

        private int _playerRemainTimes = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"playerRemainTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int playerRemainTimes
        {
            get { return _playerRemainTimes; }
            set { _playerRemainTimes = value; }
        }

        /// <summary>
        /// showBattleTime is an int while startBattleTime below is a long; the two are
        /// wire-compatible varints only for values that fit in an int.
        /// </summary>
        private int _showBattleTime = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"showBattleTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int showBattleTime
        {
            get { return _showBattleTime; }
            set { _showBattleTime = value; }
        }

        /// <summary>
        /// The only 64-bit member here. A value past 2^35 takes six or more bytes, and a negative
        /// value takes ten.
        /// </summary>
        private long _startBattleTime = default(long);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"startBattleTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long startBattleTime
        {
            get { return _startBattleTime; }
            set { _startBattleTime = value; }
        }

        /// <summary>
        /// Field 12 still has a one-byte key, (12 &lt;&lt; 3) | 0 = 0x60; a member numbered 16 or
        /// higher would need a two-byte key.
        /// </summary>
        private int _topKillRank = default(int);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"topKillRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int topKillRank
        {
            get { return _topKillRank; }
            set { _topKillRank = value; }
        }

        /// <summary>
        /// Keeps any field numbers beyond 1 to 12 met while decoding, so they are written again on
        /// serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
