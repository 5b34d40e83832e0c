/*
 * Bundles an account number, a channel platform type, a client version string, a repeated string
 * list, a server number and a web-login sid and token, on tags 1 to 7. Strings default to empty
 * rather than null and the list is created up front, so none of these members is null after
 * construction unless a setter assigns null.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoginPacket")]
    public partial class LoginPacket : global::ProtoBuf.IExtensible
    {
        public LoginPacket() {}

        private int _accountID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"accountID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int accountID
        {
            get { return _accountID; }
            set { _accountID = value; }
        }

        /// <summary>
        /// Integer selector with no enum attached, so any value round-trips unchecked. 0 is the
        /// default and is omitted on write.
        /// </summary>
        private int _channelPlatformType = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"channelPlatformType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int channelPlatformType
        {
            get { return _channelPlatformType; }
            set { _channelPlatformType = value; }
        }

        /// <summary>
        /// Written as a length-prefixed UTF-8 string under key byte 0x1A (tag 3, wire type 2). An
        /// empty string is omitted because it equals the default.
        /// </summary>
        private string _clientVersion = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"clientVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string clientVersion
        {
            get { return _clientVersion; }
            set { _clientVersion = value; }
        }

        /// <summary>
        /// Repeated string field: each entry is written as its own tag-4 record, and the read-only
        /// list is filled by appending.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _hamiSubNoList = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(4, Name=@"hamiSubNoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> hamiSubNoList
        {
            get { return _hamiSubNoList; }
        }

        private int _serverID = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"serverID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int serverID
        {
            get { return _serverID; }
            set { _serverID = value; }
        }

        /// <summary>
        /// Paired with the token at tag 7. Both default to empty values, so an absent field reads
        /// back as 0 or "".
        /// </summary>
        private int _teldatiaWebLogin_sid = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"teldatiaWebLogin_sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teldatiaWebLogin_sid
        {
            get { return _teldatiaWebLogin_sid; }
            set { _teldatiaWebLogin_sid = value; }
        }

        private string _teldatiaWebLogin_token = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"teldatiaWebLogin_token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string teldatiaWebLogin_token
        {
            get { return _teldatiaWebLogin_token; }
            set { _teldatiaWebLogin_token = value; }
        }

        /// <summary>
        /// Created lazily: GetExtensionObject returns the stored instance, allocating one only when
        /// createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
