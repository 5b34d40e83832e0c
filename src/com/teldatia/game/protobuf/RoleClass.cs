/*
 * Holds five int fields and one SkillClass submessage as a protobuf message, numbered 1 to 6 in
 * alphabetical order of their names. protobuf-net writes the ints as varints and skips any that
 * are 0. skillsLV stays null when field 6 is missing. RoleBattleOrDetailClass embeds this type as
 * its field 3.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoleClass")]
    public partial class RoleClass : global::ProtoBuf.IExtensible
    {
        public RoleClass() {}

        /// <summary>
        /// Field 1, tag 0x08; a value of 1000 encodes as 08 E8 07.
        /// </summary>
        private int _roleExp = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleExp
        {
            get { return _roleExp; }
            set { _roleExp = value; }
        }

        /// <summary>
        /// Field 2; roleID and roleSid are separate ints, and nothing here links them.
        /// </summary>
        private int _roleID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleID
        {
            get { return _roleID; }
            set { _roleID = value; }
        }

        /// <summary>
        /// Field 3, tag 0x18; no range is checked, so a negative level is sent as a ten-byte
        /// varint.
        /// </summary>
        private int _roleLV = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roleLV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleLV
        {
            get { return _roleLV; }
            set { _roleLV = value; }
        }

        /// <summary>
        /// Field 4; RoleForceClass also carries a roleSid, there as field 2.
        /// </summary>
        private int _roleSid = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"roleSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleSid
        {
            get { return _roleSid; }
            set { _roleSid = value; }
        }

        /// <summary>
        /// Field 5, tag 0x28; omitted when 0.
        /// </summary>
        private int _roleStar = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"roleStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleStar
        {
            get { return _roleStar; }
            set { _roleStar = value; }
        }

        /// <summary>
        /// Field 6, tag 0x32; null by default, and a null value is not written, so readers must
        /// check it before use.
        /// </summary>
        private SkillClass _skillsLV = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"skillsLV", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public SkillClass skillsLV
        {
            get { return _skillsLV; }
            set { _skillsLV = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
