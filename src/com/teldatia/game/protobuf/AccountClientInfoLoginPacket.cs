/*
 * Carries fifteen optional values as a protobuf-net contract, each bound to a fixed tag from 1 to
 * 15; on the wire the tag identifies the value, not the property name. Strings start as "" and the
 * ints and the flag start at zero or false, and each [DefaultValue] matches that start value. As a
 * result, protobuf-net skips writing any member still at its default, and a reader that finds it
 * absent keeps that same value. Tags this class does not declare are kept in the extension store
 * at the end, so they survive being written out again.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AccountClientInfoLoginPacket")]
    public partial class AccountClientInfoLoginPacket : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net calls this parameterless constructor to create the instance before it
        /// assigns the tags it reads, so the field initializers below supply the values of absent
        /// members.
        /// </summary>
        public AccountClientInfoLoginPacket() {}

        private string _advertisementID = "";
        /// <summary>
        /// A string under tag 1 is length-delimited: the key byte is (1 &lt;&lt; 3) | 2 = 0x0A,
        /// then the UTF-8 byte length, then the bytes. A value of "" equals the default and is not
        /// written at all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"advertisementID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string advertisementID
        {
            get { return _advertisementID; }
            set { _advertisementID = value; }
        }

        private int _channelPlatformType = default(int);
        /// <summary>
        /// TwosComplement writes the int as a plain varint. For example, 5 becomes key 0x10 ((2
        /// &lt;&lt; 3) | 0) followed by 0x05, while any negative value is sign-extended to 64 bits
        /// and takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"channelPlatformType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int channelPlatformType
        {
            get { return _channelPlatformType; }
            set { _channelPlatformType = value; }
        }

        private string _clientVersion = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"clientVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string clientVersion
        {
            get { return _clientVersion; }
            set { _clientVersion = value; }
        }

        private int _createAccountType = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"createAccountType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int createAccountType
        {
            get { return _createAccountType; }
            set { _createAccountType = value; }
        }

        private string _customAccount = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"customAccount", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string customAccount
        {
            get { return _customAccount; }
            set { _customAccount = value; }
        }

        private string _deviceID = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"deviceID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string deviceID
        {
            get { return _deviceID; }
            set { _deviceID = value; }
        }

        private string _deviceModel = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"deviceModel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string deviceModel
        {
            get { return _deviceModel; }
            set { _deviceModel = value; }
        }

        /// <summary>
        /// true is written as varint 1. false equals the default and is omitted, so a receiver
        /// cannot tell a sent false from an absent field.
        /// </summary>
        private bool _isRoot = default(bool);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"isRoot", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isRoot
        {
            get { return _isRoot; }
            set { _isRoot = value; }
        }

        private string _languageCode = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"languageCode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string languageCode
        {
            get { return _languageCode; }
            set { _languageCode = value; }
        }

        private string _osVersion = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"osVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string osVersion
        {
            get { return _osVersion; }
            set { _osVersion = value; }
        }

        private string _passWord = "";
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"passWord", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string passWord
        {
            get { return _passWord; }
            set { _passWord = value; }
        }

        private string _socialAccount = "";
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"socialAccount", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string socialAccount
        {
            get { return _socialAccount; }
            set { _socialAccount = value; }
        }

        private int _socialAccountType = default(int);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"socialAccountType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int socialAccountType
        {
            get { return _socialAccountType; }
            set { _socialAccountType = value; }
        }

        private string _socialOpenId = "";
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"socialOpenId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string socialOpenId
        {
            get { return _socialOpenId; }
            set { _socialOpenId = value; }
        }

        /// <summary>
        /// Tag 15 is the highest number whose key still fits in one byte, since (15 &lt;&lt; 3) | 0
        /// = 0x78; tags from 16 up need a two-byte key.
        /// </summary>
        private int _teldatiaWebLogin_sid = default(int);
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"teldatiaWebLogin_sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teldatiaWebLogin_sid
        {
            get { return _teldatiaWebLogin_sid; }
            set { _teldatiaWebLogin_sid = value; }
        }

        /// <summary>
        /// Store for fields whose tags this class does not declare. It stays null until
        /// protobuf-net asks for it with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // This method is reachable only through IExtensible. Extensible.GetExtensionObject
            // creates the store in the ref field on the first request that passes createIfMissing
            // true; otherwise it returns whatever the field already holds.
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
