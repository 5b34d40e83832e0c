/*
 * A protobuf-net message whose only field is a repeated list of ExchangeItemClass nested messages
 * at tag 1; extensionObject keeps fields this class does not declare.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetExchangeListRes")]
    public partial class GetExchangeListRes : global::ProtoBuf.IExtensible
    {
        public GetExchangeListRes() {}

        /// <summary>
        /// No setter exists, so callers fill the list through Add; an empty list produces no bytes
        /// for tag 1.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ExchangeItemClass> _exchangeItemClass = new global::System.Collections.Generic.List<ExchangeItemClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"exchangeItemClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
