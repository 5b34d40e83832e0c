/*
 * Carries the player's starting state on tags 1 to 20: equipment, items, roles, teams, costumes
 * and stakes as repeated messages, single goddess, icon and player objects, activity data, timing
 * values and several integer ID lists. Nested message fields start as null and stay null when
 * their tag is absent. List fields are allocated up front and filled by appending during reads.
 * Scalars absent from the stream keep their declared defaults of 0 or the empty string.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoginRes")]
    public partial class LoginRes : global::ProtoBuf.IExtensible
    {
        public LoginRes() {}

        /// <summary>
        /// Read-only repeated message: each EquipClass is written as a separate length-delimited
        /// tag-1 record, in list order, and that order is preserved on read.
        /// </summary>
        private readonly global::System.Collections.Generic.List<EquipClass> _equipInitClass = new global::System.Collections.Generic.List<EquipClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"equipInitClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<EquipClass> equipInitClass
        {
            get { return _equipInitClass; }
        }

        /// <summary>
        /// A value of 0 is not written because it equals the default, so absence and an explicit 0
        /// both read back as 0.
        /// </summary>
        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private int _eventDeadlineID = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"eventDeadlineID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int eventDeadlineID
        {
            get { return _eventDeadlineID; }
            set { _eventDeadlineID = value; }
        }

        /// <summary>
        /// Nested message with default null: when null it is omitted on write, and a message
        /// lacking tag 4 leaves it null, so callers must test it before dereferencing.
        /// </summary>
        private GoddessClass _goddessInitClass = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"goddessInitClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GoddessClass goddessInitClass
        {
            get { return _goddessInitClass; }
            set { _goddessInitClass = value; }
        }

        /// <summary>
        /// Plain string, not validated as a URL. An empty value is omitted on write and reads back
        /// as "".
        /// </summary>
        private string _homePageActivityWebURL = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"homePageActivityWebURL", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string homePageActivityWebURL
        {
            get { return _homePageActivityWebURL; }
            set { _homePageActivityWebURL = value; }
        }

        private readonly global::System.Collections.Generic.List<ItemClass> _itemInitClass = new global::System.Collections.Generic.List<ItemClass>();
        [global::ProtoBuf.ProtoMember(6, Name=@"itemInitClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ItemClass> itemInitClass
        {
            get { return _itemInitClass; }
        }

        /// <summary>
        /// Same null rule as goddessInitClass: an absent tag 7 leaves this null.
        /// </summary>
        private IconClass _myIconInfo = null;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"myIconInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public IconClass myIconInfo
        {
            get { return _myIconInfo; }
            set { _myIconInfo = value; }
        }

        /// <summary>
        /// An absent tag 8 leaves this null rather than an empty PlayerClass.
        /// </summary>
        private PlayerClass _playerInitClass = null;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"playerInitClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PlayerClass playerInitClass
        {
            get { return _playerInitClass; }
            set { _playerInitClass = value; }
        }

        /// <summary>
        /// Repeated RoleClass messages under tag 9, one length-delimited record per element.
        /// </summary>
        private readonly global::System.Collections.Generic.List<RoleClass> _roleInitClass = new global::System.Collections.Generic.List<RoleClass>();
        [global::ProtoBuf.ProtoMember(9, Name=@"roleInitClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<RoleClass> roleInitClass
        {
            get { return _roleInitClass; }
        }

        private readonly global::System.Collections.Generic.List<StakeClass> _stakeData = new global::System.Collections.Generic.List<StakeClass>();
        [global::ProtoBuf.ProtoMember(10, Name=@"stakeData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<StakeClass> stakeData
        {
            get { return _stakeData; }
        }

        /// <summary>
        /// Tag 11 list of SystemActivitiesClass entries, appended to on read like the other
        /// read-only lists.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SystemActivitiesClass> _sysActClass = new global::System.Collections.Generic.List<SystemActivitiesClass>();
        [global::ProtoBuf.ProtoMember(11, Name=@"sysActClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SystemActivitiesClass> sysActClass
        {
            get { return _sysActClass; }
        }

        private readonly global::System.Collections.Generic.List<TeamClass> _teamInitClass = new global::System.Collections.Generic.List<TeamClass>();
        [global::ProtoBuf.ProtoMember(12, Name=@"teamInitClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<TeamClass> teamInitClass
        {
            get { return _teamInitClass; }
        }

        private readonly global::System.Collections.Generic.List<CostumeClass> _costumeClass = new global::System.Collections.Generic.List<CostumeClass>();
        [global::ProtoBuf.ProtoMember(13, Name=@"costumeClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CostumeClass> costumeClass
        {
            get { return _costumeClass; }
        }

        /// <summary>
        /// 64-bit varint under TwosComplement, so a value such as 1000 takes two bytes (0xE8 0x07)
        /// after key byte 0x70, and 0 is skipped as the default.
        /// </summary>
        private long _energyRecoverTime = default(long);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"energyRecoverTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long energyRecoverTime
        {
            get { return _energyRecoverTime; }
            set { _energyRecoverTime = value; }
        }

        /// <summary>
        /// Repeated int64 without IsPacked, so each time is written as its own tag-15 varint; two
        /// entries produce two key-value records.
        /// </summary>
        private readonly global::System.Collections.Generic.List<long> _giftBuyEndTime = new global::System.Collections.Generic.List<long>();
        [global::ProtoBuf.ProtoMember(15, Name=@"giftBuyEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<long> giftBuyEndTime
        {
            get { return _giftBuyEndTime; }
        }

        /// <summary>
        /// Held as an int rather than a bool, so values other than 0 and 1 pass through without any
        /// check. 0 is the default.
        /// </summary>
        private int _isJoined = default(int);
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"isJoined", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isJoined
        {
            get { return _isJoined; }
            set { _isJoined = value; }
        }

        /// <summary>
        /// Unpacked repeated int32 under tag 17, so every element carries its own key, and for tags
        /// above 15 that key takes two bytes (0x88 0x01 here).
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _noob_CloseId = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(17, Name=@"noob_CloseId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> noob_CloseId
        {
            get { return _noob_CloseId; }
        }

        /// <summary>
        /// Like noob_CloseId, a read-only int list filled by appending, with a two-byte key for tag
        /// 18 on each element.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _roleLibReceiveID = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(18, Name=@"roleLibReceiveID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> roleLibReceiveID
        {
            get { return _roleLibReceiveID; }
        }

        /// <summary>
        /// Tag 19 int list. An empty list contributes no bytes at all, so an absent field and an
        /// empty list read back identically.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _subscribeID = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(19, Name=@"subscribeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> subscribeID
        {
            get { return _subscribeID; }
        }

        /// <summary>
        /// Last declared member, at tag 20. 0 is the default and is omitted on write.
        /// </summary>
        private int _usingMedal = default(int);
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"usingMedal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int usingMedal
        {
            get { return _usingMedal; }
            set { _usingMedal = value; }
        }

        /// <summary>
        /// Holds fields with tags this contract does not declare, so they are not lost when a
        /// message is read and then written again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
