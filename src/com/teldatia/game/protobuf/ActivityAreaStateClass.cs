/*
 * Describes one entry as eleven members under tags 1 to 11: five ints and two longs written as
 * varints, two strings, one optional nested ItemClass and a repeated int list. Scalars are skipped
 * while they equal their zero or "" default, the nested item while it is null and the list while
 * it is empty, so a reader fills in those same values for anything absent. The list is fixed at
 * construction and only gains items as tags are read.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActivityAreaStateClass")]
    public partial class ActivityAreaStateClass : global::ProtoBuf.IExtensible
    {
        public ActivityAreaStateClass() {}

        private int _areaID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"areaID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int areaID
        {
            get { return _areaID; }
            set { _areaID = value; }
        }

        private int _areaStars = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"areaStars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int areaStars
        {
            get { return _areaStars; }
            set { _areaStars = value; }
        }

        /// <summary>
        /// Strings default to "", so an empty value is not sent and arrives as "" rather than null.
        /// </summary>
        private string _banner = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"banner", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string banner
        {
            get { return _banner; }
            set { _banner = value; }
        }

        private string _bannerCenter = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"bannerCenter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string bannerCenter
        {
            get { return _bannerCenter; }
            set { _bannerCenter = value; }
        }

        /// <summary>
        /// Written as a varint of one to ten bytes depending on magnitude. Zero cannot be told
        /// apart from absent, and nothing here checks its order against startTime.
        /// </summary>
        private long _endTime = default(long);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        /// <summary>
        /// Null by default and then left out of the output. When set, the ItemClass is written as a
        /// nested length-delimited message under tag 6.
        /// </summary>
        private ItemClass _extraChallengeCoin = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"extraChallengeCoin", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ItemClass extraChallengeCoin
        {
            get { return _extraChallengeCoin; }
            set { _extraChallengeCoin = value; }
        }

        private int _passedCount = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"passedCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int passedCount
        {
            get { return _passedCount; }
            set { _passedCount = value; }
        }

        private int _sectionState = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"sectionState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sectionState
        {
            get { return _sectionState; }
            set { _sectionState = value; }
        }

        private long _startTime = default(long);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long startTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        private int _weeks = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"weeks", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int weeks
        {
            get { return _weeks; }
            set { _weeks = value; }
        }

        /// <summary>
        /// The list is not marked packed, so each int gets its own tag 11 key; the list [1, 3]
        /// becomes 0x58 0x01 0x58 0x03. Order and duplicates are kept as given, and reading appends
        /// to whatever the list already holds.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _receiveStarReward = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(11, Name=@"receiveStarReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> receiveStarReward
        {
            get { return _receiveStarReward; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
