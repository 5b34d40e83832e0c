/*
 * Bundles a world boss status reply into one protobuf-net message with nine fields: integer counts
 * and ids, an optional ItemClass, a long recoverTime, and two matching pairs of rank list plus
 * personal score, one under power names and one under tank names. Scalars equal to 0 and null
 * references are skipped on write. The two lists start empty and are appended to on read. Unknown
 * fields land in the extension object, so a re-serialized copy keeps them.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetWorldBossStateRes")]
    public partial class GetWorldBossStateRes : global::ProtoBuf.IExtensible
    {
        public GetWorldBossStateRes() {}

        /// <summary>
        /// This reads back as 0 both when the sender wrote 0 and when it left the field out; a
        /// remainCount of 3 encodes as 0x08 0x03.
        /// </summary>
        private int _remainCount = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"remainCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int remainCount
        {
            get { return _remainCount; }
            set { _remainCount = value; }
        }

        private int _buffID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buffID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buffID
        {
            get { return _buffID; }
            set { _buffID = value; }
        }

        /// <summary>
        /// This is carried as an int rather than a bool: any nonzero value is written, and 0 is
        /// not.
        /// </summary>
        private int _hasIntegralReward = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"hasIntegralReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int hasIntegralReward
        {
            get { return _hasIntegralReward; }
            set { _hasIntegralReward = value; }
        }

        /// <summary>
        /// This is null when field 4 is absent; an assigned value is written as a length-prefixed
        /// nested ItemClass message.
        /// </summary>
        private ItemClass _nextDiamondCost = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"nextDiamondCost", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ItemClass nextDiamondCost
        {
            get { return _nextDiamondCost; }
            set { _nextDiamondCost = value; }
        }

        /// <summary>
        /// The lists at fields 5 and 8 share an element type but are separate instances, so adding
        /// to one leaves the other unchanged.
        /// </summary>
        private readonly global::System.Collections.Generic.List<WorldBossRankClass> _powerRank = new global::System.Collections.Generic.List<WorldBossRankClass>();
        [global::ProtoBuf.ProtoMember(5, Name=@"powerRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<WorldBossRankClass> powerRank
        {
            get { return _powerRank; }
        }

        private WorldBossPersonalScoreClass _powerScoreClass = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"powerScoreClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public WorldBossPersonalScoreClass powerScoreClass
        {
            get { return _powerScoreClass; }
            set { _powerScoreClass = value; }
        }

        /// <summary>
        /// This is a 64-bit varint; a value of 0 is omitted, and values from 1 to 127 take one byte
        /// after the header.
        /// </summary>
        private long _recoverTime = default(long);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"recoverTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long recoverTime
        {
            get { return _recoverTime; }
            set { _recoverTime = value; }
        }

        private readonly global::System.Collections.Generic.List<WorldBossRankClass> _tankRank = new global::System.Collections.Generic.List<WorldBossRankClass>();
        [global::ProtoBuf.ProtoMember(8, Name=@"tankRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<WorldBossRankClass> tankRank
        {
            get { return _tankRank; }
        }

        /// <summary>
        /// Like powerScoreClass, this stays null unless field 9 is present or a value is assigned.
        /// </summary>
        private WorldBossPersonalScoreClass _tankScoreClass = null;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"tankScoreClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public WorldBossPersonalScoreClass tankScoreClass
        {
            get { return _tankScoreClass; }
            set { _tankScoreClass = value; }
        }

        /// <summary>
        /// Holds fields that this contract does not declare, read from incoming data, so that
        /// writing the object again re-emits them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
