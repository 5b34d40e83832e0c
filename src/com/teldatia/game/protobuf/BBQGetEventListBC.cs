/*
 * Pairs a repeated list of ActivityIntervalDataClass messages (field 1) with an int
 * eventDeadlineID (field 2) for protobuf-net, plus an extension buffer for unknown fields.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BBQGetEventListBC")]
    public partial class BBQGetEventListBC : global::ProtoBuf.IExtensible
    {
        public BBQGetEventListBC() {}

        /// <summary>
        /// Decoding appends to this readonly list rather than replacing it, so a reused instance
        /// must be cleared first; an empty list is simply absent from the payload.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ActivityIntervalDataClass> _activityIntervalDataList = new global::System.Collections.Generic.List<ActivityIntervalDataClass>();
        [global::ProtoBuf.ProtoMember(1, Name=@"activityIntervalDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ActivityIntervalDataClass> activityIntervalDataList
        {
            get { return _activityIntervalDataList; }
        }

        private int _eventDeadlineID = default(int);
        /// <summary>
        /// Omitted when zero; eventDeadlineID 300 encodes as 0x10 0xAC 0x02, since 300 needs two
        /// varint bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"eventDeadlineID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int eventDeadlineID
        {
            get { return _eventDeadlineID; }
            set { _eventDeadlineID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
