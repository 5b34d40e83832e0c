/*
 * Holds one mail entry on tags 1 to 4: a read flag, a mail ID, an embedded MailMessageClass with
 * the content, and a send time kept as a string. MailGetListRes carries a list of these.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MailClass")]
    public partial class MailClass : global::ProtoBuf.IExtensible
    {
        public MailClass() {}

        /// <summary>
        /// Integer flag rather than bool, so any value round-trips. The default 0 is omitted on
        /// write.
        /// </summary>
        private int _isRead = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"isRead", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isRead
        {
            get { return _isRead; }
            set { _isRead = value; }
        }

        private int _mailID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mailID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mailID
        {
            get { return _mailID; }
            set { _mailID = value; }
        }

        /// <summary>
        /// Null by default, and also after reading a message without tag 3, so code reaching into
        /// subject or body must check it first.
        /// </summary>
        private MailMessageClass _message = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MailMessageClass message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Time kept as free text with no parsing here, so its format is whatever the sender wrote.
        /// An empty value is not serialized.
        /// </summary>
        private string _sendTime = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sendTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string sendTime
        {
            get { return _sendTime; }
            set { _sendTime = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
