/*
 * Holds a list of integer mail IDs under tag 1.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MailOpenParcelPacket")]
    public partial class MailOpenParcelPacket : global::ProtoBuf.IExtensible
    {
        public MailOpenParcelPacket() {}

        /// <summary>
        /// Not packed, so three IDs produce three tag-1 records, each a key byte 0x08 followed by
        /// the ID's varint. Duplicates are kept as sent, since a List does no de-duplication.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _mailIDList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"mailIDList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> mailIDList
        {
            get { return _mailIDList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
