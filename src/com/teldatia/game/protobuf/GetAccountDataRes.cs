/*
 * Response message of eight optional fields, three strings and five 32-bit integers, at tags 1
 * through 8. protobuf-net fills the properties on read and on write emits each one only when it
 * differs from its declared default, which is the empty string or 0. Unrecognised tags are kept
 * through the IExtensible extension object, so a round trip through this type does not drop them.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAccountDataRes")]
    public partial class GetAccountDataRes : global::ProtoBuf.IExtensible
    {
        public GetAccountDataRes() {}

        /// <summary>
        /// Starts as the empty string rather than null, so code reading a message that lacked tag 1
        /// gets "" and needs no null check. An empty value is not written on serialization.
        /// </summary>
        private string _allianceName = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceName
        {
            get { return _allianceName; }
            set { _allianceName = value; }
        }

        private int _fightingForce = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fightingForce", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fightingForce
        {
            get { return _fightingForce; }
            set { _fightingForce = value; }
        }

        private string _invitationCode = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"invitationCode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string invitationCode
        {
            get { return _invitationCode; }
            set { _invitationCode = value; }
        }

        private string _nickname = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string nickname
        {
            get { return _nickname; }
            set { _nickname = value; }
        }

        /// <summary>
        /// Tag 5 has a default of 0, and a 0 is never emitted, so a playerID of 0 and a missing
        /// playerID decode the same way.
        /// </summary>
        private int _playerID = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int playerID
        {
            get { return _playerID; }
            set { _playerID = value; }
        }

        private int _playerLV = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"playerLV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int playerLV
        {
            get { return _playerLV; }
            set { _playerLV = value; }
        }

        private int _roleRepresentativeSid = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"roleRepresentativeSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleRepresentativeSid
        {
            get { return _roleRepresentativeSid; }
            set { _roleRepresentativeSid = value; }
        }

        private int _vipLV = default(int);
        /// <summary>
        /// The tag numbers in these attributes are what peers match on. Renumbering one would make
        /// existing senders and receivers misread the field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"vipLV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vipLV
        {
            get { return _vipLV; }
            set { _vipLV = value; }
        }

        /// <summary>
        /// Unknown-field storage. It stays null until protobuf-net asks for it with createIfMissing
        /// set to true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // The field is passed by ref so the helper can store a newly created extension in this
            // instance.
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
