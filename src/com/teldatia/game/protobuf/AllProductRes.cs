/*
 * Declares a protobuf-net message with an errorCode integer as field 1 and a repeated list of
 * IAPProductClass sub-messages as field 2.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllProductRes")]
    public partial class AllProductRes : global::ProtoBuf.IExtensible
    {
        public AllProductRes() {}

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// protobuf-net fills this existing readonly list by appending, so decoding twice into the
        /// same instance doubles its entries. Each IAPProductClass is written as its own
        /// length-delimited record with key (2 &lt;&lt; 3) | 2 = 0x12, and an empty list writes
        /// nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<IAPProductClass> _iapProductList = new global::System.Collections.Generic.List<IAPProductClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"iapProductList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<IAPProductClass> iapProductList
        {
            get { return _iapProductList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
