/*
 * Declares a protobuf-net message with six optional numeric members numbered 1 to 6: four 32-bit
 * integers and two 64-bit integers, all written as varints and left out when zero. An instance
 * whose members are all zero, with nothing held in its extension object, serializes to zero bytes.
 * Decoding those zero bytes gives an instance with each member back at 0.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActivityMissionListClass")]
    public partial class ActivityMissionListClass : global::ProtoBuf.IExtensible
    {
        public ActivityMissionListClass() {}

        /// <summary>
        /// A negative int such as -1 is sign-extended to 64 bits under TwosComplement and takes ten
        /// bytes; a value from 0 to 127 takes one.
        /// </summary>
        private int _completedTimes = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"completedTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int completedTimes
        {
            get { return _completedTimes; }
            set { _completedTimes = value; }
        }

        /// <summary>
        /// Field 2 and field 6 are varints like the int members, so switching one between int and
        /// long keeps the wire format readable for values that fit in an int.
        /// </summary>
        private long _endDate = default(long);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"endDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long endDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        /// <summary>
        /// 0 is not written, so a reader cannot tell an explicit 0 from an absent field; both
        /// decode to 0.
        /// </summary>
        private int _isGotReward = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"isGotReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isGotReward
        {
            get { return _isGotReward; }
            set { _isGotReward = value; }
        }

        private int _levelLimit = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"levelLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int levelLimit
        {
            get { return _levelLimit; }
            set { _levelLimit = value; }
        }

        /// <summary>
        /// The key for field 5 as a varint is (5 &lt;&lt; 3) | 0 = 0x28, so misID = 1 adds the two
        /// bytes 0x28 0x01.
        /// </summary>
        private int _misID = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"misID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int misID
        {
            get { return _misID; }
            set { _misID = value; }
        }

        private long _startDate = default(long);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"startDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long startDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        /// <summary>
        /// Holds fields with numbers other than 1 to 6 met while decoding, so they are written back
        /// on serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
