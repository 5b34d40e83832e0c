namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChallegneResultRes")]
    public partial class ChallegneResultRes : global::ProtoBuf.IExtensible
    {
        public ChallegneResultRes() {}

        private int _errorCode = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// Int field 2 with tag byte (2 &lt;&lt; 3) | 0 = 16; an itemID of 5 is written as the two
        /// bytes 16, 5.
        /// </summary>
        private int _itemID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"itemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int itemID
        {
            get { return _itemID; }
            set { _itemID = value; }
        }

        private int _rank = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        private int _rankExp = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rankExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rankExp
        {
            get { return _rankExp; }
            set { _rankExp = value; }
        }

        /// <summary>
        /// Field 5 sits among the scalars, but as a repeated message it is written as one
        /// length-delimited entry per element; with no elements nothing is written, and the list
        /// reads back empty, not null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetObjClass> _rewardList = new global::System.Collections.Generic.List<GetObjClass>();
        [global::ProtoBuf.ProtoMember(5, Name=@"rewardList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetObjClass> rewardList
        {
            get { return _rewardList; }
        }

        private int _totalValue = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"totalValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int totalValue
        {
            get { return _totalValue; }
            set { _totalValue = value; }
        }

        /// <summary>
        /// The only long member; a negative recoverTime is encoded in ten varint bytes under
        /// TwosComplement.
        /// </summary>
        private long _recoverTime = default(long);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"recoverTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long recoverTime
        {
            get { return _recoverTime; }
            set { _recoverTime = value; }
        }

        /// <summary>
        /// A negative remainCount also takes ten bytes, since an int is sign-extended to 64 bits
        /// before varint encoding.
        /// </summary>
        private int _remainCount = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"remainCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int remainCount
        {
            get { return _remainCount; }
            set { _remainCount = value; }
        }

        /// <summary>
        /// Unknown fields kept here survive a read-then-write round trip of this message.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
