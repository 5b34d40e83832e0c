/*
 * Carries a repeated list of MailClass entries under tag 1.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MailGetListRes")]
    public partial class MailGetListRes : global::ProtoBuf.IExtensible
    {
        public MailGetListRes() {}

        /// <summary>
        /// Each mail is written as its own length-delimited record and read back in stream order.
        /// With no setter, reading appends to this list, and zero mails produce an empty message.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MailClass> _mailList = new global::System.Collections.Generic.List<MailClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"mailList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MailClass> mailList
        {
            get { return _mailList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
