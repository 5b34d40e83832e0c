/*
 * Declares a protobuf-net message with three optional nested records, AwakeRecord at tag 1,
 * ComboRecord at tag 2 and InterupRecord at tag 4. It also has optional ints fightToken at tag 3,
 * timeCostSec at tag 6 and winLose at tag 7, plus a repeated int starCount at tag 5. Nested
 * records are written as length-prefixed messages and the ints as varints, and fields left at
 * their defaults are not written.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FightingResultPacket")]
    public partial class FightingResultPacket : global::ProtoBuf.IExtensible
    {
        public FightingResultPacket() {}

        /// <summary>
        /// Starts as null, and null matches DefaultValue(null), so an unset record writes nothing
        /// and a message read without tag 1 leaves it null; ComboRecord and InterupRecord follow
        /// the same rule.
        /// </summary>
        private BattleAchiAwakeClass _AwakeRecord = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"AwakeRecord", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public BattleAchiAwakeClass AwakeRecord
        {
            get { return _AwakeRecord; }
            set { _AwakeRecord = value; }
        }

        private BattleAchiComboClass _ComboRecord = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ComboRecord", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public BattleAchiComboClass ComboRecord
        {
            get { return _ComboRecord; }
            set { _ComboRecord = value; }
        }

        /// <summary>
        /// Zero is the default and is omitted, so a fightToken of 0 reads back the same as a
        /// missing one.
        /// </summary>
        private int _fightToken = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"fightToken", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fightToken
        {
            get { return _fightToken; }
            set { _fightToken = value; }
        }

        private BattleAchiInterupClass _InterupRecord = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"InterupRecord", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public BattleAchiInterupClass InterupRecord
        {
            get { return _InterupRecord; }
            set { _InterupRecord = value; }
        }

        /// <summary>
        /// Not packed, so each int is written with its own tag-5 key in list order; the list is
        /// never null and an empty one writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _starCount = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(5, Name=@"starCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> starCount
        {
            get { return _starCount; }
        }

        private int _timeCostSec = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"timeCostSec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int timeCostSec
        {
            get { return _timeCostSec; }
            set { _timeCostSec = value; }
        }

        /// <summary>
        /// Any int is carried as set; 0 is the default and is omitted, so a winLose of 0 and a
        /// missing winLose read back alike.
        /// </summary>
        private int _winLose = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"winLose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int winLose
        {
            get { return _winLose; }
            set { _winLose = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
