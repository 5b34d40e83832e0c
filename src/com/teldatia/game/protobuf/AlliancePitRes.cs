/*
 * Protobuf-net response message with a 64-bit endTime, a repeated pitList of AlliancePitClass
 * messages, and the integers pitSid and pitTimes, under tags 1 to 4. The list is created with the
 * instance and has no setter, while the scalars are optional and skipped on the wire when zero.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AlliancePitRes")]
    public partial class AlliancePitRes : global::ProtoBuf.IExtensible
    {
        public AlliancePitRes() {}

        /// <summary>
        /// Stored as a long and encoded as a two's-complement varint, so values past the 32-bit
        /// range are kept intact; 0 is the default and is not sent.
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
        /// Decoding adds each tag 2 element to this existing list in wire order, and callers
        /// populate it through Add.
        /// </summary>
        private readonly global::System.Collections.Generic.List<AlliancePitClass> _pitList = new global::System.Collections.Generic.List<AlliancePitClass>();
        [global::ProtoBuf.ProtoMember(2, Name=@"pitList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<AlliancePitClass> pitList
        {
            get { return _pitList; }
        }

        private int _pitSid = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pitSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int pitSid
        {
            get { return _pitSid; }
            set { _pitSid = value; }
        }

        private int _pitTimes = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"pitTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int pitTimes
        {
            get { return _pitTimes; }
            set { _pitTimes = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
