/*
 * Defines a message of thirteen fields describing a player: ints such as fightingForce, icon,
 * playerExp, playerID, rankExp and vipExp, a long lastLoginTime, a bool named, and the strings
 * name and token. Fields 1 to 13 follow declaration order. Every member is optional on the wire
 * and is skipped when it equals its default of 0, false or "", so a reader cannot tell a default
 * value from an absent one. Field numbers up to 15 keep each key to one byte.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerClass")]
    public partial class PlayerClass : global::ProtoBuf.IExtensible
    {
        public PlayerClass() {}

        private int _fightingForce = default(int);
        /// <summary>
        /// fightingForce is a varint; a negative value would take ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fightingForce", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fightingForce
        {
            get { return _fightingForce; }
            set { _fightingForce = value; }
        }

        private int _icon = default(int);
        /// <summary>
        /// icon is a plain int here, while PVPListClass.icon is a nested IconClass, so the two
        /// cannot be assigned to each other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        private int _isTodayFristLogin = default(int);
        /// <summary>
        /// isTodayFristLogin is an int, not a bool. Any value can be sent, and only 0 is omitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"isTodayFristLogin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isTodayFristLogin
        {
            get { return _isTodayFristLogin; }
            set { _isTodayFristLogin = value; }
        }

        private long _lastLoginTime = default(long);
        /// <summary>
        /// lastLoginTime is a 64-bit value written as a varint. It is omitted when 0, so 0 cannot
        /// be sent as a real time.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"lastLoginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long lastLoginTime
        {
            get { return _lastLoginTime; }
            set { _lastLoginTime = value; }
        }

        private int _loginDays = default(int);
        /// <summary>
        /// loginDays is skipped when 0, like the other ints.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"loginDays", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int loginDays
        {
            get { return _loginDays; }
            set { _loginDays = value; }
        }

        private string _name = "";
        /// <summary>
        /// name is written length-delimited as UTF-8. It defaults to "", and the empty string is
        /// not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private bool _named = default(bool);
        /// <summary>
        /// named is a bool sent as a one-byte varint; false is the default and is omitted, so only
        /// true appears on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"named", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool named
        {
            get { return _named; }
            set { _named = value; }
        }

        private int _playerExp = default(int);
        /// <summary>
        /// playerExp is a plain int counter; nothing here ties it to rankExp or vipExp.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"playerExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int playerExp
        {
            get { return _playerExp; }
            set { _playerExp = value; }
        }

        private int _playerID = default(int);
        /// <summary>
        /// The field number for playerID is 9 here but 6 in PVPListClass. Numbers are per message,
        /// so the two fields are independent on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int playerID
        {
            get { return _playerID; }
            set { _playerID = value; }
        }

        private int _rankExp = default(int);
        /// <summary>
        /// rankExp is omitted when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"rankExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rankExp
        {
            get { return _rankExp; }
            set { _rankExp = value; }
        }

        private int _roleRepresentativeSid = default(int);
        /// <summary>
        /// roleRepresentativeSid is an int; a value of 0 is not sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"roleRepresentativeSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleRepresentativeSid
        {
            get { return _roleRepresentativeSid; }
            set { _roleRepresentativeSid = value; }
        }

        private string _token = "";
        /// <summary>
        /// token is a string that travels inside this message like any other field; the empty
        /// default is omitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }

        private int _vipExp = default(int);
        /// <summary>
        /// vipExp is the last numbered field. Any new field needs a number not used here, or older
        /// readers will misread it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"vipExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vipExp
        {
            get { return _vipExp; }
            set { _vipExp = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Unknown fields from a peer with more fields are stored here and written back out when
        /// this object is serialized again.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
