/*
 * A protobuf-net message carrying ten optional fields of int, bool and string type, numbered 1 to
 * 10 in declaration order. Every field has a default (0, false or empty string), and a field still
 * equal to its default is not written. Decoding an empty payload therefore yields an object
 * identical to a freshly constructed one. Unknown fields from the sender are kept in the extension
 * object and written back if the object is re-encoded.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"VersionControlServerRes")]
    public partial class VersionControlServerRes : global::ProtoBuf.IExtensible
    {
        public VersionControlServerRes() {}

        private int _artNodeId = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"artNodeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int artNodeId
        {
            get { return _artNodeId; }
            set { _artNodeId = value; }
        }

        private bool _isQA = default(bool);
        /// <summary>
        /// Bools are sent as a one-byte varint. False matches the default and is omitted, so only a
        /// true value appears on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"isQA", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isQA
        {
            get { return _isQA; }
            set { _isQA = value; }
        }

        private string _jsonInfo = "";
        /// <summary>
        /// The text is carried as an opaque string: nothing in this class parses or checks it, so
        /// malformed content passes through decoding unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"jsonInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string jsonInfo
        {
            get { return _jsonInfo; }
            set { _jsonInfo = value; }
        }

        private int _settingsNodeId = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"settingsNodeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int settingsNodeId
        {
            get { return _settingsNodeId; }
            set { _settingsNodeId = value; }
        }

        private int _translationNodeId = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"translationNodeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int translationNodeId
        {
            get { return _translationNodeId; }
            set { _translationNodeId = value; }
        }

        private string _customMsg = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"customMsg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string customMsg
        {
            get { return _customMsg; }
            set { _customMsg = value; }
        }

        private int _errorCode = default(int);
        /// <summary>
        /// Field 7 is decoded like the rest. A value here does not stop the other fields from being
        /// filled, and 0 cannot be told apart from an absent field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private bool _isUseSSL = default(bool);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"isUseSSL", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isUseSSL
        {
            get { return _isUseSSL; }
            set { _isUseSSL = value; }
        }

        private string _serverIP = "";
        /// <summary>
        /// Host and port travel as separate fields 9 and 10, and each defaults independently, so a
        /// payload can carry one without the other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"serverIP", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string serverIP
        {
            get { return _serverIP; }
            set { _serverIP = value; }
        }

        private int _serverPort = default(int);
        /// <summary>
        /// The port is a plain int with no range check here, so values above 65535 or below 0
        /// decode without error.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"serverPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int serverPort
        {
            get { return _serverPort; }
            set { _serverPort = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through an
        /// IExtensible reference. With createIfMissing false, it returns null when nothing unknown
        /// was read.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
