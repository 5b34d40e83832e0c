/*
 * Returns three lists and an error code as a protobuf message: two GetObjClass lists in fields 1
 * and 2, the int code in field 3 and an ExchangeItemClass list in field 4. protobuf-net fills each
 * list in place. The lists have no setters, so callers reuse the existing instances.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RefreshExchangeListRes")]
    public partial class RefreshExchangeListRes : global::ProtoBuf.IExtensible
    {
        public RefreshExchangeListRes() {}

        /// <summary>
        /// Only the field number separates this list from costList: entries in field 1 land here
        /// and entries in field 2 land in costList, although both hold GetObjClass.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _addtList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"addtList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> addtList
        {
            get { return _addtList; }
        }

        /// <summary>
        /// Field 2, tag 0x12 per entry; an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _costList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"costList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> costList
        {
            get { return _costList; }
        }

        /// <summary>
        /// Here the code is field 3, so its tag byte is 0x18 rather than the 0x08 it has in
        /// ReceiveRewardRes.
        /// </summary>
        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// Field 4, tag 0x22; each entry is a length-prefixed ExchangeItemClass submessage, and an
        /// empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ExchangeItemClass> _exchangeItemClass = new global::System.Collections.Generic.List<ExchangeItemClass>();
        [global::ProtoBuf.ProtoMember(4, Name=@"exchangeItemClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ExchangeItemClass> exchangeItemClass
        {
            get { return _exchangeItemClass; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
