/*
 * Defines a message combining an allianceIcon string, ints errorCode, exp, level and vipLevel, and
 * a repeated FriendTeamClass list named pvpTeam. Fields are numbered 1 to 6, and those numbers,
 * not the property names, identify values on the wire. Scalars read back as "" or 0 when the
 * sender leaves them out.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PVPDetalRes")]
    public partial class PVPDetalRes : global::ProtoBuf.IExtensible
    {
        public PVPDetalRes() {}

        private string _allianceIcon = "";
        /// <summary>
        /// Strings are written length-delimited as UTF-8. The empty string is the default and is
        /// not written, so a missing field reads back as "".
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"allianceIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceIcon
        {
            get { return _allianceIcon; }
            set { _allianceIcon = value; }
        }

        private int _errorCode = default(int);
        /// <summary>
        /// Skipped when 0, like every int field in this message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private int _exp = default(int);
        /// <summary>
        /// Written as a plain varint, so a negative exp would cost ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private int _level = default(int);
        /// <summary>
        /// level follows the same rule: a varint when nonzero and absent when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private readonly global::System.Collections.Generic.List<FriendTeamClass> _pvpTeam = new global::System.Collections.Generic.List<FriendTeamClass>();
        /// <summary>
        /// Each FriendTeamClass becomes a separate field-5 record in list order. The list is
        /// readonly and filled in place, and an empty team adds no bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name=@"pvpTeam", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<FriendTeamClass> pvpTeam
        {
            get { return _pvpTeam; }
        }

        private int _vipLevel = default(int);
        /// <summary>
        /// A vipLevel of 0 is omitted and reads back as 0 on the receiving side.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vipLevel
        {
            get { return _vipLevel; }
            set { _vipLevel = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
