namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatHistoryRes")]
    public partial class ChatHistoryRes : global::ProtoBuf.IExtensible
    {
        public ChatHistoryRes() {}

        /// <summary>
        /// Readonly and initialized empty, so it is never null; entries keep their wire order, and
        /// decoding into a reused instance appends to the messages already there.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ChatMessageClass> _chatMessage = new global::System.Collections.Generic.List<ChatMessageClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"chatMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ChatMessageClass> chatMessage
        {
            get { return _chatMessage; }
        }

        /// <summary>
        /// Written after the list because field numbers set wire order; a value of zero is omitted.
        /// </summary>
        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
