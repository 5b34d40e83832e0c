/*
 * Describes state in one protobuf-net message of eight fields: an optional YimoBossDataClass, four
 * integers (buyExtraCount, nowRank, nowScore, remainCount), an optional ItemClass, a repeated list
 * of strings and a repeated list of YimoBossDailyRewardClass. Scalars at 0 and null references are
 * left off the wire. Both lists start empty and are appended to on read.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetYimoStateRes")]
    public partial class GetYimoStateRes : global::ProtoBuf.IExtensible
    {
        public GetYimoStateRes() {}

        /// <summary>
        /// This is null when field 1 is absent; an assigned value is written as a nested,
        /// length-prefixed message.
        /// </summary>
        private YimoBossDataClass _bossData = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bossData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public YimoBossDataClass bossData
        {
            get { return _bossData; }
            set { _bossData = value; }
        }

        private int _buyExtraCount = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buyExtraCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buyExtraCount
        {
            get { return _buyExtraCount; }
            set { _buyExtraCount = value; }
        }

        private ItemClass _nextDiamondCost = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"nextDiamondCost", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ItemClass nextDiamondCost
        {
            get { return _nextDiamondCost; }
            set { _nextDiamondCost = value; }
        }

        private int _nowRank = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"nowRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int nowRank
        {
            get { return _nowRank; }
            set { _nowRank = value; }
        }

        /// <summary>
        /// nowRank and nowScore both default to 0, so a rank or score of 0 cannot be told apart
        /// from a missing field; a score of 300 encodes as 0x28 0xAC 0x02.
        /// </summary>
        private int _nowScore = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"nowScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int nowScore
        {
            get { return _nowScore; }
            set { _nowScore = value; }
        }

        /// <summary>
        /// Each element is written as its own length-prefixed field 6 entry in list order, and
        /// reading appends the entries in the order received.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _popUpInfo = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(6, Name=@"popUpInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> popUpInfo
        {
            get { return _popUpInfo; }
        }

        /// <summary>
        /// remainCount is field 7 here but field 1 in GetWorldBossStateRes; field numbers are set
        /// per message and cannot be swapped between them.
        /// </summary>
        private int _remainCount = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"remainCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int remainCount
        {
            get { return _remainCount; }
            set { _remainCount = value; }
        }

        /// <summary>
        /// This is field 8 and is filled in place on read; the list has no setter, so callers
        /// replace its contents with Clear and AddRange rather than by assignment.
        /// </summary>
        private readonly global::System.Collections.Generic.List<YimoBossDailyRewardClass> _rewardData = new global::System.Collections.Generic.List<YimoBossDailyRewardClass>();
        [global::ProtoBuf.ProtoMember(8, Name=@"rewardData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<YimoBossDailyRewardClass> rewardData
        {
            get { return _rewardData; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
