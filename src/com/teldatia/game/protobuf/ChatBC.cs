namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatBC")]
    public partial class ChatBC : global::ProtoBuf.IExtensible
    {
        public ChatBC() {}

        /// <summary>
        /// A chatChannel of 0 is the default and is not written.
        /// </summary>
        private int _chatChannel = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"chatChannel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int chatChannel
        {
            get { return _chatChannel; }
            set { _chatChannel = value; }
        }

        /// <summary>
        /// Null by default and after reading a message without field 2; when set, it is written as
        /// a length-delimited record with tag (2 &lt;&lt; 3) | 2 = 18.
        /// </summary>
        private ChatMessageClass _message = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ChatMessageClass message
        {
            get { return _message; }
            set { _message = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
