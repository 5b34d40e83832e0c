/*
 * Carries the PurchaseRes reply: errorCode at field 1, then two repeated message lists, itemList
 * of GetObjClass at field 2 and monthCard of MonthCardClass at field 3.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PurchaseRes")]
    public partial class PurchaseRes : global::ProtoBuf.IExtensible
    {
        public PurchaseRes() {}

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// Getter-only and created with the object, so it is never null. Decoding into a reused
        /// instance appends to what is already there.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _itemList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> itemList
        {
            get { return _itemList; }
        }

        private readonly global::System.Collections.Generic.List<MonthCardClass> _monthCard = new global::System.Collections.Generic.List<MonthCardClass>();
        /// <summary>
        /// This is a repeated field, so a reply may carry zero, one or several MonthCardClass
        /// entries, each written as its own length-prefixed sub-message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name=@"monthCard", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MonthCardClass> monthCard
        {
            get { return _monthCard; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
