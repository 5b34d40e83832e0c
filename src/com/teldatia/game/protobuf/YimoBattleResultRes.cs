/*
 * Four optional int fields and one repeated list of GetObjClass messages, tags 1 to 5, serialized
 * by protobuf-net. The list sits between the scalar tags, at 4. Decoding matches fields by tag,
 * not by position.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"YimoBattleResultRes")]
    public partial class YimoBattleResultRes : global::ProtoBuf.IExtensible
    {
        public YimoBattleResultRes() {}

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private int _rank = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        /// <summary>
        /// remainCount 0 is not sent. Decoding into a fresh instance gives 0 either way, while
        /// merging into an existing instance keeps the old value, since an absent field assigns
        /// nothing.
        /// </summary>
        private int _remainCount = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"remainCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int remainCount
        {
            get { return _remainCount; }
            set { _remainCount = value; }
        }

        /// <summary>
        /// Getter only and created with the object, so it is never null. protobuf-net appends each
        /// decoded GetObjClass, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _rewardList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(4, Name=@"rewardList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> rewardList
        {
            get { return _rewardList; }
        }

        private int _totalValue = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"totalValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int totalValue
        {
            get { return _totalValue; }
            set { _totalValue = value; }
        }

        /// <summary>
        /// Holds fields read from the wire with tags other than 1 to 5; it stays null until such a
        /// field arrives or a caller asks with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
