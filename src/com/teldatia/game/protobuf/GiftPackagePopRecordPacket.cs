/*
 * Sends a condition string, a repeated list of gift package ids and a gift type as fields 1 to 3
 * of a protobuf-net message. Empty or zero values are omitted, and the id list is appended to on
 * read.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GiftPackagePopRecordPacket")]
    public partial class GiftPackagePopRecordPacket : global::ProtoBuf.IExtensible
    {
        public GiftPackagePopRecordPacket() {}

        /// <summary>
        /// This is written as a length-prefixed UTF-8 string only when it differs from the empty
        /// default.
        /// </summary>
        private string _condition = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"condition", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string condition
        {
            get { return _condition; }
            set { _condition = value; }
        }

        /// <summary>
        /// This list is not packed, so each id carries its own header byte 0x10; ids 7 and 9 encode
        /// as 0x10 0x07 0x10 0x09, and duplicate ids are kept as separate entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _giftPackageIdList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name=@"giftPackageIdList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> giftPackageIdList
        {
            get { return _giftPackageIdList; }
        }

        private int _giftType = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"giftType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int giftType
        {
            get { return _giftType; }
            set { _giftType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
