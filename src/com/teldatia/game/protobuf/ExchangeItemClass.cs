/*
 * Defines ExchangeItemClass, a protobuf-net message of seven optional int fields and two repeated
 * int lists, numbered 1 to 9. exchangeItemList (field 4) and exItemAmountList (field 5) are
 * separate lists. The class neither pairs their elements by index nor requires equal lengths, so
 * any such pairing is left to the code that reads them.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExchangeItemClass")]
    public partial class ExchangeItemClass : global::ProtoBuf.IExtensible
    {
        public ExchangeItemClass() {}

        /// <summary>
        /// currencyAmount and currencyID are independent fields 1 and 2, and both are left out
        /// while they are 0.
        /// </summary>
        private int _currencyAmount = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"currencyAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int currencyAmount
        {
            get { return _currencyAmount; }
            set { _currencyAmount = value; }
        }

        private int _currencyID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"currencyID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int currencyID
        {
            get { return _currencyID; }
            set { _currencyID = value; }
        }

        /// <summary>
        /// exchangeCount and maxExchangeCount (field 8) are stored as given. This class does not
        /// check that one stays within the other.
        /// </summary>
        private int _exchangeCount = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"exchangeCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int exchangeCount
        {
            get { return _exchangeCount; }
            set { _exchangeCount = value; }
        }

        /// <summary>
        /// Repeated, unpacked ints: each element gets its own field-4 tag, so [10, 20] encodes as
        /// 0x20 0x0A 0x20 0x14, and order and duplicates are kept. The list is get-only and is
        /// filled in place on read.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _exchangeItemList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(4, Name=@"exchangeItemList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> exchangeItemList
        {
            get { return _exchangeItemList; }
        }

        /// <summary>
        /// Uses the same layout as exchangeItemList but under field 5, with tag 0x28. A zero
        /// element is still written, because the skip of default values applies only to single
        /// fields.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _exItemAmountList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(5, Name=@"exItemAmountList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> exItemAmountList
        {
            get { return _exItemAmountList; }
        }

        /// <summary>
        /// isExchanged and isShow are ints rather than bools, so every int value round-trips and
        /// only 0 is left out when writing.
        /// </summary>
        private int _isExchanged = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"isExchanged", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isExchanged
        {
            get { return _isExchanged; }
            set { _isExchanged = value; }
        }

        private int _isShow = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"isShow", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isShow
        {
            get { return _isShow; }
            set { _isShow = value; }
        }

        private int _maxExchangeCount = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"maxExchangeCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int maxExchangeCount
        {
            get { return _maxExchangeCount; }
            set { _maxExchangeCount = value; }
        }

        /// <summary>
        /// sID sits at field 9, the highest number in this contract. Any higher field numbers a
        /// peer sends are kept in extensionObject.
        /// </summary>
        private int _sID = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"sID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sID
        {
            get { return _sID; }
            set { _sID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
