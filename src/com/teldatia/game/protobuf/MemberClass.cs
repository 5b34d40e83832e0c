/*
 * Holds one member record as a protobuf-net message with nine optional fields numbered 1 to 9.
 * Each field is backed by a private field that starts at its declared default. Because every
 * member is optional and carries a DefaultValue attribute, protobuf-net skips a value equal to
 * that default. A zero level or an empty name therefore costs no bytes and reads back just as if
 * it had never been sent. MemberListRes carries a list of these records.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MemberClass")]
    public partial class MemberClass : global::ProtoBuf.IExtensible
    {
        public MemberClass() {}

        private int _donateAmount = default(int);
        /// <summary>
        /// Field numbers 1 to 9 are what travel on the wire; the Name strings and C# property names
        /// are not sent. A property can be renamed freely, but renumbering breaks agreement with
        /// whatever peer reads or writes these messages. TwosComplement writes a plain varint: 300
        /// takes two bytes, while any negative int takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"donateAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int donateAmount
        {
            get { return _donateAmount; }
            set { _donateAmount = value; }
        }

        private int _fighting = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fighting", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fighting
        {
            get { return _fighting; }
            set { _fighting = value; }
        }

        /// <summary>
        /// Starts null and is skipped while null; a received message without field 3 leaves icon
        /// null, so readers must check before use.
        /// </summary>
        private IconClass _icon = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public IconClass icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        private long _last_login_time = default(long);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"last_login_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long last_login_time
        {
            get { return _last_login_time; }
            set { _last_login_time = value; }
        }

        private int _level = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private long _member_time = default(long);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"member_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long member_time
        {
            get { return _member_time; }
            set { _member_time = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so a message read without field 7 gives
        /// callers "".
        /// </summary>
        private string _name = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _playerID = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int playerID
        {
            get { return _playerID; }
            set { _playerID = value; }
        }

        private int _position = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// Keeps fields whose numbers this class does not declare, so they survive a read and are
        /// written back out. The library creates it only when called with createIfMissing true;
        /// otherwise it may stay null.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
