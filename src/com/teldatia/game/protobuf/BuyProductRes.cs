/*
 * Holds the outcome as four protobuf fields: two GetObjClass lists, costList and itemList, plus
 * the integers errorCode and nowBuyCount. The numbers 1 to 4, not the property names, identify
 * each value on the wire, so renumbering a member breaks compatibility with the other side.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyProductRes")]
    public partial class BuyProductRes : global::ProtoBuf.IExtensible
    {
        public BuyProductRes() {}

        /// <summary>
        /// Field 1. When reading, repeated entries are appended to this fixed list instance in wire
        /// order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _costList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"costList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> costList
        {
            get { return _costList; }
        }

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// Field 3 uses the same list rules as costList. Merging into an existing object appends
        /// after the entries already present.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _itemList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(3, Name=@"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> itemList
        {
            get { return _itemList; }
        }

        /// <summary>
        /// Field 4. Like errorCode, a count of 0 is omitted on write, so a missing field and an
        /// explicit zero read back the same.
        /// </summary>
        private int _nowBuyCount = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"nowBuyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int nowBuyCount
        {
            get { return _nowBuyCount; }
            set { _nowBuyCount = value; }
        }

        /// <summary>
        /// Created only when Extensible.GetExtensionObject is asked with createIfMissing true. It
        /// buffers unknown fields so that re-serializing this object keeps them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
