/*
 * Bundles five scalar fields, two longs and three ints, into a protobuf message for protobuf-net.
 * The field numbers follow the alphabetical order of the names, so endDate is 1 and startDate is
 * 5. Each property is a plain get/set with no checks, so any range or ordering between the two
 * longs is left to the code that uses them.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RefillActiveDataClass")]
    public partial class RefillActiveDataClass : global::ProtoBuf.IExtensible
    {
        public RefillActiveDataClass() {}

        /// <summary>
        /// Longs are varint-encoded like the ints, so a value of 300 encodes as 08 AC 02.
        /// </summary>
        private long _endDate = default(long);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"endDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long endDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        /// <summary>
        /// Field 2, tag 0x10; 0 is treated as unset and not written.
        /// </summary>
        private int _refillActiveID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"refillActiveID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int refillActiveID
        {
            get { return _refillActiveID; }
            set { _refillActiveID = value; }
        }

        /// <summary>
        /// No lower bound is enforced, so a negative amount is stored and sent as is, taking ten
        /// bytes on the wire.
        /// </summary>
        private int _rewardItemAmount = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rewardItemAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rewardItemAmount
        {
            get { return _rewardItemAmount; }
            set { _rewardItemAmount = value; }
        }

        /// <summary>
        /// Field 4, tag 0x20; 0 is the default and is not written.
        /// </summary>
        private int _rewardItemChangeID = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rewardItemChangeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rewardItemChangeID
        {
            get { return _rewardItemChangeID; }
            set { _rewardItemChangeID = value; }
        }

        /// <summary>
        /// Field 5 is written last, because protobuf-net emits members in field-number order.
        /// </summary>
        private long _startDate = default(long);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"startDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long startDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        /// <summary>
        /// Passed by ref to Extensible.GetExtensionObject, so one store is created on demand and
        /// reused by later calls on this instance.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
