/*
 * Holds errorCode (tag 1), a repeated ProductClass list (tag 2) and resetCount (tag 3). Both ints
 * are omitted when zero, and unknown fields are kept in extensionObject.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetStoreListRes")]
    public partial class GetStoreListRes : global::ProtoBuf.IExtensible
    {
        public GetStoreListRes() {}

        private int _errorCode = default(int);
        /// <summary>
        /// Zero is the default and is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// Never null because it is created here. Each ProductClass is written under tag 0x12, and
        /// reading into an existing instance appends to the list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ProductClass> _productList = new global::System.Collections.Generic.List<ProductClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"productList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ProductClass> productList
        {
            get { return _productList; }
        }

        private int _resetCount = default(int);
        /// <summary>
        /// Tag 3, varint prefix 0x18: a resetCount of 1 is sent as 0x18 0x01, and 0 leaves the
        /// field out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"resetCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
