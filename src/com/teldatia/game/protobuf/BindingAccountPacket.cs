/*
 * Carries six optional scalar fields for protobuf-net: a bool, three strings and two ints,
 * numbered 1 to 6 in declaration order. Each is written only when it differs from its declared
 * default (false, empty string or zero), so a reader cannot tell an unset field from one set to
 * that default. Unknown fields are kept in the extension buffer.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BindingAccountPacket")]
    public partial class BindingAccountPacket : global::ProtoBuf.IExtensible
    {
        public BindingAccountPacket() {}

        private bool _isForced = default(bool);
        /// <summary>
        /// True encodes as 0x08 0x01; false is omitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"isForced", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isForced
        {
            get { return _isForced; }
            set { _isForced = value; }
        }

        /// <summary>
        /// Starts as an empty string, not null, so code reading an absent field gets a non-null
        /// string; a nonempty value is written as key 0x12, a byte length and its UTF-8 bytes.
        /// </summary>
        private string _newSocialAccountID = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"newSocialAccountID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string newSocialAccountID
        {
            get { return _newSocialAccountID; }
            set { _newSocialAccountID = value; }
        }

        private int _newSocialAccountType = default(int);
        /// <summary>
        /// Key 0x18; zero is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"newSocialAccountType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int newSocialAccountType
        {
            get { return _newSocialAccountType; }
            set { _newSocialAccountType = value; }
        }

        private string _newSocialOpenId = "";
        /// <summary>
        /// Same string handling as newSocialAccountID, under key 0x22.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"newSocialOpenId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string newSocialOpenId
        {
            get { return _newSocialOpenId; }
            set { _newSocialOpenId = value; }
        }

        private int _newTeldatiaWebLogin_sid = default(int);
        /// <summary>
        /// Key 0x28; zero is not written, and negative values cost ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"newTeldatiaWebLogin_sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int newTeldatiaWebLogin_sid
        {
            get { return _newTeldatiaWebLogin_sid; }
            set { _newTeldatiaWebLogin_sid = value; }
        }

        private string _orgCustomAccountID = "";
        /// <summary>
        /// Same string handling under key 0x32.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"orgCustomAccountID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string orgCustomAccountID
        {
            get { return _orgCustomAccountID; }
            set { _orgCustomAccountID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
