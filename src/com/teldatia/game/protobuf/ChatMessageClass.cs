namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatMessageClass")]
    public partial class ChatMessageClass : global::ProtoBuf.IExtensible
    {
        public ChatMessageClass() {}

        /// <summary>
        /// Strings are written as length-prefixed UTF-8 bytes; an empty allianceName is omitted,
        /// and reading it back yields the empty string set by the initializer.
        /// </summary>
        private string _allianceName = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceName
        {
            get { return _allianceName; }
            set { _allianceName = value; }
        }

        /// <summary>
        /// Null unless field 2 was present, so code using it must check for null first.
        /// </summary>
        private IconClass _iconClass = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"iconClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public IconClass iconClass
        {
            get { return _iconClass; }
            set { _iconClass = value; }
        }

        private string _message = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Long varint; a value needing 35 bits is written as five bytes, since each byte carries
        /// seven bits.
        /// </summary>
        private long _messageTime = default(long);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"messageTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long messageTime
        {
            get { return _messageTime; }
            set { _messageTime = value; }
        }

        private int _playerID = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int playerID
        {
            get { return _playerID; }
            set { _playerID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
