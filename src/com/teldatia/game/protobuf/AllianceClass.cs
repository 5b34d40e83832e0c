/*
 * Declares a protobuf-net message of eleven optional members numbered 1 to 11: eight 32-bit
 * integers written as varints, and three strings, bulletin, leaderName and name, written
 * length-delimited as UTF-8. A member equal to its DefaultValue, 0 or "", is omitted. On decoding,
 * the field initializers restore those defaults, so each initializer and its DefaultValue have to
 * stay equal. Field numbers outside 1 to 11 are kept in extensionObject and written back out.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllianceClass")]
    public partial class AllianceClass : global::ProtoBuf.IExtensible
    {
        public AllianceClass() {}

        private int _allianceSid = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"allianceSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int allianceSid
        {
            get { return _allianceSid; }
            set { _allianceSid = value; }
        }

        /// <summary>
        /// An int varint; 0 is not written and cannot be told from a missing field.
        /// </summary>
        private int _apply_setting = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"apply_setting", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int apply_setting
        {
            get { return _apply_setting; }
            set { _apply_setting = value; }
        }

        /// <summary>
        /// The length prefix counts UTF-8 bytes, not characters, so a non-ASCII character adds 2 to
        /// 4 bytes. A 200-byte bulletin gets the two-byte prefix 0xC8 0x01 after key 0x1A.
        /// </summary>
        private string _bulletin = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bulletin", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string bulletin
        {
            get { return _bulletin; }
            set { _bulletin = value; }
        }

        private int _exp = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private int _icon = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        /// <summary>
        /// Like bulletin, this is written only when non-empty; an empty leaderName decodes to ""
        /// through this initializer.
        /// </summary>
        private string _leaderName = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"leaderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string leaderName
        {
            get { return _leaderName; }
            set { _leaderName = value; }
        }

        /// <summary>
        /// leaderPlayerID 0 is skipped, and a negative value takes ten bytes under TwosComplement.
        /// </summary>
        private int _leaderPlayerID = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"leaderPlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int leaderPlayerID
        {
            get { return _leaderPlayerID; }
            set { _leaderPlayerID = value; }
        }

        private int _level = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// The key for field 9 as a varint is (9 &lt;&lt; 3) | 0 = 0x48, so lv_limit = 10 encodes
        /// as 0x48 0x0A.
        /// </summary>
        private int _lv_limit = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"lv_limit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int lv_limit
        {
            get { return _lv_limit; }
            set { _lv_limit = value; }
        }

        private int _memberAmount = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"memberAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int memberAmount
        {
            get { return _memberAmount; }
            set { _memberAmount = value; }
        }

        /// <summary>
        /// Field 11 as a string has key (11 &lt;&lt; 3) | 2 = 0x5A, which still fits in one byte. A
        /// null name is not written and reads back as "".
        /// </summary>
        private string _name = "";
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Filled only when decoding meets field numbers this class does not declare; that data
        /// goes back out when the instance is serialized.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
