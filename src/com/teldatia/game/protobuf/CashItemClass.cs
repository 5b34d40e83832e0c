/*
 * Describes one cash item as fifteen optional protobuf fields, eleven integers and four strings,
 * numbered 1 to 15 in alphabetical order of their names. Integers default to 0 and strings to
 * empty, and neither default is written, so a receiver cannot tell an explicit default from an
 * omitted field. Both price members are strings, not numbers, so any arithmetic on them needs a
 * parse first. Unknown fields are kept in the extension object.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CashItemClass")]
    public partial class CashItemClass : global::ProtoBuf.IExtensible
    {
        public CashItemClass() {}

        /// <summary>
        /// Field 1 is a varint. 0 is the default and is not serialized.
        /// </summary>
        private int _amount = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        /// <summary>
        /// Field 2. Like every integer here it is a signed 32-bit value, and a negative number
        /// would take ten bytes as a TwosComplement varint.
        /// </summary>
        private int _dailyDiamond = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"dailyDiamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int dailyDiamond
        {
            get { return _dailyDiamond; }
            set { _dailyDiamond = value; }
        }

        /// <summary>
        /// Field 3 is stored separately from amount, and nothing in this class adds the two
        /// together.
        /// </summary>
        private int _extra_amount = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"extra_amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int extra_amount
        {
            get { return _extra_amount; }
            set { _extra_amount = value; }
        }

        /// <summary>
        /// Field 4 is also independent of amount and extra_amount. A value of 0 is left off the
        /// wire.
        /// </summary>
        private int _first_amount = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"first_amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int first_amount
        {
            get { return _first_amount; }
            set { _first_amount = value; }
        }

        /// <summary>
        /// Field 5 is UTF-8 on the wire. It starts as an empty string, not null, so a value that
        /// was never sent reads back as empty.
        /// </summary>
        private string _iconbanner = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"iconbanner", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string iconbanner
        {
            get { return _iconbanner; }
            set { _iconbanner = value; }
        }

        /// <summary>
        /// Field 6. As with every string member, the empty default is left off the wire.
        /// </summary>
        private string _identifier = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"identifier", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        /// <summary>
        /// Field 7 is an int rather than a bool, so values other than 0 and 1 round-trip unchanged.
        /// </summary>
        private int _isDouble = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"isDouble", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isDouble
        {
            get { return _isDouble; }
            set { _isDouble = value; }
        }

        /// <summary>
        /// Field 8 is an integer, kept separate from the string identifier in field 6.
        /// </summary>
        private int _itemId = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }

        /// <summary>
        /// Field 9 is text, so its formatting is carried exactly as sent.
        /// </summary>
        private string _price = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string price
        {
            get { return _price; }
            set { _price = value; }
        }

        /// <summary>
        /// Field 10 is a second price string, next to price, with the same empty-by-default rule.
        /// </summary>
        private string _price_nt = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"price_nt", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string price_nt
        {
            get { return _price_nt; }
            set { _price_nt = value; }
        }

        /// <summary>
        /// Field 11 holds a single ID here, while CashIAPActivityRewardBC carries refillActiveID as
        /// a list of ints.
        /// </summary>
        private int _refillActiveID = default(int);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"refillActiveID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int refillActiveID
        {
            get { return _refillActiveID; }
            set { _refillActiveID = value; }
        }

        /// <summary>
        /// Field 12 is a 32-bit int, so whatever it holds must fit in the int range.
        /// </summary>
        private int _refillActiveTime = default(int);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"refillActiveTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int refillActiveTime
        {
            get { return _refillActiveTime; }
            set { _refillActiveTime = value; }
        }

        /// <summary>
        /// Field 13 is an integer code, and this class applies no range check to it.
        /// </summary>
        private int _sellType = default(int);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"sellType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sellType
        {
            get { return _sellType; }
            set { _sellType = value; }
        }

        /// <summary>
        /// Field 14 is a plain integer, and this class does nothing to sort by it or compare it.
        /// </summary>
        private int _sequence = default(int);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sequence
        {
            get { return _sequence; }
            set { _sequence = value; }
        }

        /// <summary>
        /// Field 15 is the highest number here. One-byte field tags cover numbers 1 to 15, so a new
        /// member would need a two-byte tag.
        /// </summary>
        private int _serialID = default(int);
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"serialID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int serialID
        {
            get { return _serialID; }
            set { _serialID = value; }
        }

        /// <summary>
        /// Null until the first request with createIfMissing true. It holds unrecognised fields so
        /// they are written back when the object is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
