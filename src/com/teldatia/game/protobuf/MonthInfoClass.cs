/*
 * Describes one entry with seven optional fields: the ints days, isActivity, isReceive,
 * monthInfoID and targetValue, and the longs startTime and endTime. Every field defaults to 0 and
 * a 0 is not serialized, so a receiver sees the same object whether a field was sent as 0 or not
 * at all. Nothing here ties the fields together: endTime is not checked against startTime, nor
 * days against either.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MonthInfoClass")]
    public partial class MonthInfoClass : global::ProtoBuf.IExtensible
    {
        public MonthInfoClass() {}

        private int _days = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"days", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int days
        {
            get { return _days; }
            set { _days = value; }
        }

        /// <summary>
        /// A long written as a varint takes up to ten bytes; this class fixes no unit or epoch for
        /// the time fields, so sender and reader must agree on one.
        /// </summary>
        private long _endTime = default(long);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        /// <summary>
        /// isActivity and isReceive are plain ints, not bools, so values other than 0 and 1
        /// serialize as they are; they occupy fields 3 and 4.
        /// </summary>
        private int _isActivity = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"isActivity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isActivity
        {
            get { return _isActivity; }
            set { _isActivity = value; }
        }

        private int _isReceive = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"isReceive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isReceive
        {
            get { return _isReceive; }
            set { _isReceive = value; }
        }

        private int _monthInfoID = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"monthInfoID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int monthInfoID
        {
            get { return _monthInfoID; }
            set { _monthInfoID = value; }
        }

        private long _startTime = default(long);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long startTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        /// <summary>
        /// targetValue is carried as is; no comparison with days or any other field is made in this
        /// class.
        /// </summary>
        private int _targetValue = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"targetValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int targetValue
        {
            get { return _targetValue; }
            set { _targetValue = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
