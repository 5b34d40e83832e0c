/*
 * Bundles account display data: ints and strings for the account, a bool flag, a nested RoleClass
 * at tag 7 and a string at tag 9. Scalar fields default to 0, false or "" and are not written when
 * they equal these defaults. leaderRole is the only field that starts as null, and it stays null
 * when tag 7 is absent, so readers must check it before use.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IconClass")]
    public partial class IconClass : global::ProtoBuf.IExtensible
    {
        public IconClass() {}

        /// <summary>
        /// accLV, accType and accVip are TwosComplement varints. Values from 0 to 127 take one
        /// byte, and any negative value takes ten.
        /// </summary>
        private int _accLV = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"accLV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int accLV
        {
            get { return _accLV; }
            set { _accLV = value; }
        }

        private string _accName = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"accName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string accName
        {
            get { return _accName; }
            set { _accName = value; }
        }

        private string _accNickName = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"accNickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string accNickName
        {
            get { return _accNickName; }
            set { _accNickName = value; }
        }

        private int _accType = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"accType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int accType
        {
            get { return _accType; }
            set { _accType = value; }
        }

        private int _accVip = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"accVip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int accVip
        {
            get { return _accVip; }
            set { _accVip = value; }
        }

        /// <summary>
        /// The bool is written as a varint 1 when true. false equals the default and is not written
        /// at all.
        /// </summary>
        private bool _isShowMySocialIcon = default(bool);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"isShowMySocialIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isShowMySocialIcon
        {
            get { return _isShowMySocialIcon; }
            set { _isShowMySocialIcon = value; }
        }

        /// <summary>
        /// When leaderRole is null, tag 7 is left out. A non-null RoleClass is written as a
        /// length-delimited sub-message. If an incoming message repeats tag 7, the second copy is
        /// merged into the same RoleClass instead of replacing it.
        /// </summary>
        private RoleClass _leaderRole = null;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"leaderRole", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public RoleClass leaderRole
        {
            get { return _leaderRole; }
            set { _leaderRole = value; }
        }

        private int _roleMainID = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"roleMainID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleMainID
        {
            get { return _roleMainID; }
            set { _roleMainID = value; }
        }

        /// <summary>
        /// socialOpenId is an opaque string to this class; an absent value reads as "".
        /// </summary>
        private string _socialOpenId = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"socialOpenId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string socialOpenId
        {
            get { return _socialOpenId; }
            set { _socialOpenId = value; }
        }

        /// <summary>
        /// Preserves fields with unknown tags across a read followed by a write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
