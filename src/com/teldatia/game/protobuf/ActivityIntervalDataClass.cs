/*
 * Holds an interval as two long values and an int under tags 1 to 3, all written as varints and
 * left out while zero, plus an extension store for unknown tags.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActivityIntervalDataClass")]
    public partial class ActivityIntervalDataClass : global::ProtoBuf.IExtensible
    {
        public ActivityIntervalDataClass() {}

        /// <summary>
        /// Nothing here requires endDateTime to be later than startDateTime. Zero reads back as
        /// zero whether or not it was sent.
        /// </summary>
        private long _endDateTime = default(long);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"endDateTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long endDateTime
        {
            get { return _endDateTime; }
            set { _endDateTime = value; }
        }

        /// <summary>
        /// Encoded as a varint; for example, 300 becomes key 0x10 followed by 0xAC 0x02.
        /// </summary>
        private int _groupID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"groupID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int groupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }

        private long _startDateTime = default(long);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"startDateTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long startDateTime
        {
            get { return _startDateTime; }
            set { _startDateTime = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
