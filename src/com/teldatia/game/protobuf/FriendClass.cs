/*
 * Defines a protobuf-net message of eight optional scalar fields plus a nested IconClass, tagged 1
 * to 9 in declaration order. A field still equal to its DefaultValue is skipped on write. Fields
 * left at 0, an empty string or null therefore cost nothing on the wire and read back as those
 * same defaults. Tags, not property names, identify fields, so renaming a property does not change
 * the bytes, while renumbering breaks exchange with the peer.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FriendClass")]
    public partial class FriendClass : global::ProtoBuf.IExtensible
    {
        public FriendClass() {}

        private int _fighting_force = default(int);
        /// <summary>
        /// TwosComplement writes the int as a plain varint: small non-negative values take one or
        /// two bytes, while any negative value takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fighting_force", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fighting_force
        {
            get { return _fighting_force; }
            set { _fighting_force = value; }
        }

        private int _get_state = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"get_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int get_state
        {
            get { return _get_state; }
            set { _get_state = value; }
        }

        /// <summary>
        /// Stays null unless the payload carries tag 3, because a null nested message is not
        /// written and nothing creates one on read. Callers must check for null before use.
        /// </summary>
        private IconClass _icon = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public IconClass icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        /// <summary>
        /// A 64-bit field on the wire, so a C# long fits without truncation. As with the int
        /// fields, 0 is omitted.
        /// </summary>
        private long _last_login_time = default(long);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"last_login_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long last_login_time
        {
            get { return _last_login_time; }
            set { _last_login_time = value; }
        }

        /// <summary>
        /// Starts as an empty string, which matches the DefaultValue and is therefore not written.
        /// Non-empty text is sent as UTF-8 bytes with a length prefix.
        /// </summary>
        private string _name = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _player_lv = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"player_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int player_lv
        {
            get { return _player_lv; }
            set { _player_lv = value; }
        }

        private int _playerID = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int playerID
        {
            get { return _playerID; }
            set { _playerID = value; }
        }

        private int _send_state = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"send_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int send_state
        {
            get { return _send_state; }
            set { _send_state = value; }
        }

        private int _vip_lv = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"vip_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vip_lv
        {
            get { return _vip_lv; }
            set { _vip_lv = value; }
        }

        /// <summary>
        /// Holds any fields whose tags this class does not declare. GetExtensionObject creates it
        /// only when createIfMissing is true, so it stays null for messages that carried no unknown
        /// tags.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
