/*
 * Protobuf message of one long field at tag 1 followed by four int fields at tags 2 to 5. Each
 * numeric field is varint-encoded and left out when it equals 0, so a StakeClass with every field
 * at 0 writes nothing.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StakeClass")]
    public partial class StakeClass : global::ProtoBuf.IExtensible
    {
        public StakeClass() {}

        /// <summary>
        /// A 64-bit long, so it can hold values beyond int range. As a varint, a value up to 127
        /// takes one byte, and each further 7 bits adds a byte, up to ten; for example, 2^35 needs
        /// 36 bits and so six bytes.
        /// </summary>
        private long _nextTrainingTime = default(long);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"nextTrainingTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long nextTrainingTime
        {
            get { return _nextTrainingTime; }
            set { _nextTrainingTime = value; }
        }

        /// <summary>
        /// roleSID is an int while nextTrainingTime is a long, so assigning a long here needs an
        /// explicit cast, which drops the high bits.
        /// </summary>
        private int _roleSID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleSID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleSID
        {
            get { return _roleSID; }
            set { _roleSID = value; }
        }

        /// <summary>
        /// stakeLV and trainingType both read as 0 when absent, so the receiver cannot distinguish
        /// an explicit 0 from an unset field.
        /// </summary>
        private int _stakeLV = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"stakeLV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int stakeLV
        {
            get { return _stakeLV; }
            set { _stakeLV = value; }
        }

        private int _trainingSetDataID = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"trainingSetDataID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int trainingSetDataID
        {
            get { return _trainingSetDataID; }
            set { _trainingSetDataID = value; }
        }

        private int _trainingType = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"trainingType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int trainingType
        {
            get { return _trainingType; }
            set { _trainingType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
