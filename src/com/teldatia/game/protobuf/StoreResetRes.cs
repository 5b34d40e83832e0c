/*
 * Protobuf response combining three lists of sub-messages with two int fields, with tags 1 to 5
 * interleaved between the two kinds. The lists are readonly and getter-only, so serialization
 * reads them directly and deserialization appends to them. An empty list sends no bytes.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StoreResetRes")]
    public partial class StoreResetRes : global::ProtoBuf.IExtensible
    {
        public StoreResetRes() {}

        /// <summary>
        /// costList and itemList share the GetObjClass type, so only the tag, 1 or 3, tells a
        /// reader which list an element belongs to.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _costList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"costList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> costList
        {
            get { return _costList; }
        }

        /// <summary>
        /// 0 is the default and is not sent, so a reader sees errorCode 0 whether it was set or
        /// left out.
        /// </summary>
        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private readonly global::System.Collections.Generic.List<GetObjClass> _itemList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(3, Name=@"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> itemList
        {
            get { return _itemList; }
        }

        /// <summary>
        /// Each ProductClass is written as a separate length-delimited entry under tag 4, keeping
        /// list order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ProductClass> _productList = new global::System.Collections.Generic.List<ProductClass>();
        [global::ProtoBuf.ProtoMember(4, Name=@"productList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ProductClass> productList
        {
            get { return _productList; }
        }

        /// <summary>
        /// Tag 5, after all three lists in tag order. A resetCount of 0 adds no bytes.
        /// </summary>
        private int _resetCount = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"resetCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int resetCount
        {
            get { return _resetCount; }
            set { _resetCount = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
