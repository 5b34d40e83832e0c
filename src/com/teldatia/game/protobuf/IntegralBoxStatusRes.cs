/*
 * Reports box status as a long endTime, a list of IntegralBoxStatusClass entries at tag 2, and two
 * ints, isRefresh and totalScore. Scalar fields at their default of 0 are not written, and the
 * list is never null. An instance with nothing set serializes to an empty message.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IntegralBoxStatusRes")]
    public partial class IntegralBoxStatusRes : global::ProtoBuf.IExtensible
    {
        public IntegralBoxStatusRes() {}

        /// <summary>
        /// endTime is a long written in TwosComplement, so the full 64-bit range round-trips. A
        /// value of 0 is omitted and reads back as 0.
        /// </summary>
        private long _endTime = default(long);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        /// <summary>
        /// Decoded IntegralBoxStatusClass entries are appended to this fixed list in wire order.
        /// Reading into an instance that already has entries adds to them instead of replacing
        /// them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<IntegralBoxStatusClass> _integralBoxStatusClass = new global::System.Collections.Generic.List<IntegralBoxStatusClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"integralBoxStatusClass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<IntegralBoxStatusClass> integralBoxStatusClass
        {
            get { return _integralBoxStatusClass; }
        }

        /// <summary>
        /// isRefresh is an int and not a bool, so any value is carried as-is.
        /// </summary>
        private int _isRefresh = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"isRefresh", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isRefresh
        {
            get { return _isRefresh; }
            set { _isRefresh = value; }
        }

        /// <summary>
        /// totalScore is stored independently of the list entries. Nothing here sums or checks it
        /// against them.
        /// </summary>
        private int _totalScore = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"totalScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int totalScore
        {
            get { return _totalScore; }
            set { _totalScore = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
