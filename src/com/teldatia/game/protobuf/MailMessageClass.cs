/*
 * Holds mail content: a repeated GetObjClass list on tag 1 and body, sender and subject strings on
 * tags 2 to 4. It is nested inside MailClass.message.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MailMessageClass")]
    public partial class MailMessageClass : global::ProtoBuf.IExtensible
    {
        public MailMessageClass() {}

        /// <summary>
        /// Same element type as MailOpenParcelRes.addList. Entries are written one record each and
        /// appended on read.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _addList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"addList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> addList
        {
            get { return _addList; }
        }

        /// <summary>
        /// Length-prefixed UTF-8 under key byte 0x12: a body like "hi" encodes as 0x12 0x02 0x68
        /// 0x69, and an empty body writes nothing.
        /// </summary>
        private string _body = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"body", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string body
        {
            get { return _body; }
            set { _body = value; }
        }

        /// <summary>
        /// Plain string with an empty default, so a missing tag 3 reads back as "".
        /// </summary>
        private string _from = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"from", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string from
        {
            get { return _from; }
            set { _from = value; }
        }

        /// <summary>
        /// Key byte 0x22 (tag 4, wire type 2). Empty subjects are omitted like the other strings.
        /// </summary>
        private string _subject = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"subject", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
