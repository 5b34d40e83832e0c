/*
 * Describes one gift entry in a protobuf-net message of seventeen fields: eight strings, five
 * ints, two longs, a repeated GetObjClass list and a repeated int list. Ints and longs at 0 and
 * strings equal to "" are skipped on write and read back as those defaults. Both lists are created
 * empty and are appended to on read. Fields 16 and 17 need two-byte headers, unlike fields 1 to
 * 15.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GiftInfoClass")]
    public partial class GiftInfoClass : global::ProtoBuf.IExtensible
    {
        public GiftInfoClass() {}

        /// <summary>
        /// Strings are written as UTF-8 with a length prefix; a banner of "ab" takes four bytes:
        /// the header 0x0A, the length 0x02 and the two characters.
        /// </summary>
        private string _banner = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"banner", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string banner
        {
            get { return _banner; }
            set { _banner = value; }
        }

        /// <summary>
        /// buyCount and buyLimit are independent fields; nothing here keeps buyCount within
        /// buyLimit, so any such check falls to whoever reads them.
        /// </summary>
        private int _buyCount = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buyCount
        {
            get { return _buyCount; }
            set { _buyCount = value; }
        }

        private int _buyLimit = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"buyLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buyLimit
        {
            get { return _buyLimit; }
            set { _buyLimit = value; }
        }

        private string _condition = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"condition", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string condition
        {
            get { return _condition; }
            set { _condition = value; }
        }

        /// <summary>
        /// This is a 64-bit varint under field 5; its order against startTime (field 16) is not
        /// checked here, so endTime may be less than startTime.
        /// </summary>
        private long _endTime = default(long);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        private string _explain = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"explain", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string explain
        {
            get { return _explain; }
            set { _explain = value; }
        }

        /// <summary>
        /// An id of 0 matches the default and is not written, so it reads back the same as a
        /// missing id.
        /// </summary>
        private int _giftID = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"giftID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int giftID
        {
            get { return _giftID; }
            set { _giftID = value; }
        }

        /// <summary>
        /// Each GetObjClass is written as its own length-prefixed field 8 entry; the list is never
        /// null, and reading appends entries in the order received.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _goodsList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(8, Name=@"goodsList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> goodsList
        {
            get { return _goodsList; }
        }

        /// <summary>
        /// This list is not marked packed, so each int gets its own field 9 header; the values 1,
        /// 2, 3 take six bytes: 0x48 0x01 0x48 0x02 0x48 0x03.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _iconList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(9, Name=@"iconList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> iconList
        {
            get { return _iconList; }
        }

        private string _identifier = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"identifier", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        private string _name = "";
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The value is stored as given; nothing in this class sorts entries by it or validates it.
        /// </summary>
        private int _order = default(int);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int order
        {
            get { return _order; }
            set { _order = value; }
        }

        /// <summary>
        /// price and price_nt are separate strings with no format check, so any numeric parsing is
        /// left to the code that reads them.
        /// </summary>
        private string _price = "";
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string price
        {
            get { return _price; }
            set { _price = value; }
        }

        private string _price_nt = "";
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"price_nt", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string price_nt
        {
            get { return _price_nt; }
            set { _price_nt = value; }
        }

        /// <summary>
        /// Field 15 is the last one with a one-byte header: (15&lt;&lt;3)|0 = 120, or 0x78.
        /// </summary>
        private int _sid = default(int);
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sid
        {
            get { return _sid; }
            set { _sid = value; }
        }

        /// <summary>
        /// Field 16 needs a two-byte header: (16&lt;&lt;3)|0 = 128, which does not fit in seven
        /// bits and encodes as 0x80 0x01.
        /// </summary>
        private long _startTime = default(long);
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long startTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        /// <summary>
        /// As a string, field 17 has the header (17&lt;&lt;3)|2 = 138, written as 0x8A 0x01.
        /// </summary>
        private string _type = "";
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Keeps fields from incoming data that no member here declares, so re-serializing an entry
        /// does not drop them; the object is created only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
