/*
 * Holds the integer isReceiveFristGift and three message lists as protobuf fields 1 to 4: itemList
 * of CashItemClass, monthCard of MonthCardClass and refillActiveData of RefillActiveDataClass.
 * Each list is a readonly field exposed through a getter only, so decoding appends into the
 * existing instances and callers never see null.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CashItemListRes")]
    public partial class CashItemListRes : global::ProtoBuf.IExtensible
    {
        public CashItemListRes() {}

        /// <summary>
        /// Field 1 is an int, not a bool, so any value round-trips, and 0 is omitted on write.
        /// </summary>
        private int _isReceiveFristGift = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"isReceiveFristGift", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isReceiveFristGift
        {
            get { return _isReceiveFristGift; }
            set { _isReceiveFristGift = value; }
        }

        /// <summary>
        /// Field 2. Each CashItemClass is written as its own length-delimited sub-message, so an
        /// empty list adds no bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CashItemClass> _itemList = new global::System.Collections.Generic.List<CashItemClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CashItemClass> itemList
        {
            get { return _itemList; }
        }

        /// <summary>
        /// Field 3 is repeated and may hold zero, one or several MonthCardClass entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MonthCardClass> _monthCard = new global::System.Collections.Generic.List<MonthCardClass>();
        [global::ProtoBuf.ProtoMember(3, Name=@"monthCard", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MonthCardClass> monthCard
        {
            get { return _monthCard; }
        }

        /// <summary>
        /// Field 4 holds repeated RefillActiveDataClass messages, kept in the order they were
        /// received.
        /// </summary>
        private readonly global::System.Collections.Generic.List<RefillActiveDataClass> _refillActiveData = new global::System.Collections.Generic.List<RefillActiveDataClass>();
        [global::ProtoBuf.ProtoMember(4, Name=@"refillActiveData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<RefillActiveDataClass> refillActiveData
        {
            get { return _refillActiveData; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
