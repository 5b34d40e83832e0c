/*
 * Describes one ProductClass record with ten optional fields numbered 1 to 10: two strings,
 * condition and productPromo, and eight integers. protobuf-net writes a field only when it differs
 * from its default. Empty strings and zeros therefore never reach the wire, and a reader cannot
 * tell an unset field from one set to its default. Unknown fields met while reading are kept in
 * the extension object and written back out on re-encode.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProductClass")]
    public partial class ProductClass : global::ProtoBuf.IExtensible
    {
        public ProductClass() {}

        /// <summary>
        /// Starts as an empty string, not null, so a reader that never saw field 1 gets "" rather
        /// than null. Setting it to "" also keeps the field off the wire.
        /// </summary>
        private string _condition = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"condition", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string condition
        {
            get { return _condition; }
            set { _condition = value; }
        }

        private int _currencyType = default(int);
        /// <summary>
        /// TwosComplement means a plain varint. Values 0 to 127 take one byte, 128 to 16383 take
        /// two, and any negative value takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"currencyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int currencyType
        {
            get { return _currencyType; }
            set { _currencyType = value; }
        }

        private int _itemID = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"itemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int itemID
        {
            get { return _itemID; }
            set { _itemID = value; }
        }

        private int _itemSet = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"itemSet", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int itemSet
        {
            get { return _itemSet; }
            set { _itemSet = value; }
        }

        private int _maxBuyCount = default(int);
        /// <summary>
        /// maxBuyCount and nowBuyCount are carried independently, and nothing here checks that one
        /// does not exceed the other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"maxBuyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int maxBuyCount
        {
            get { return _maxBuyCount; }
            set { _maxBuyCount = value; }
        }

        private int _nowBuyCount = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"nowBuyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int nowBuyCount
        {
            get { return _nowBuyCount; }
            set { _nowBuyCount = value; }
        }

        private int _price = default(int);
        /// <summary>
        /// price is a 32-bit int, and this class applies no unit or scaling to it. A price of 0 is
        /// not written at all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int price
        {
            get { return _price; }
            set { _price = value; }
        }

        private string _productPromo = "";
        /// <summary>
        /// productPromo uses the same empty-string default as condition, here at field 8.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"productPromo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string productPromo
        {
            get { return _productPromo; }
            set { _productPromo = value; }
        }

        private int _productSID = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"productSID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int productSID
        {
            get { return _productSID; }
            set { _productSID = value; }
        }

        private int _shelfType = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"shelfType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int shelfType
        {
            get { return _shelfType; }
            set { _shelfType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Returns the stored holder of unknown fields. It creates the holder first only when
        /// createIfMissing is true, and otherwise it can return null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
