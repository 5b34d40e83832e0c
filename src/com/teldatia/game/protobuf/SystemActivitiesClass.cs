/*
 * Describes a protobuf-net message with five optional scalars: the integers activityID,
 * event_deadline_id and number on fields 1, 3 and 4, and the 64-bit endDateTime and startDateTime
 * on fields 2 and 5. SystemActivitiesBC carries it in its field 1. Every field starts at 0 and is
 * omitted while it is 0.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SystemActivitiesClass")]
    public partial class SystemActivitiesClass : global::ProtoBuf.IExtensible
    {
        public SystemActivitiesClass() {}

        private int _activityID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"activityID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int activityID
        {
            get { return _activityID; }
            set { _activityID = value; }
        }

        private long _endDateTime = default(long);
        /// <summary>
        /// Field numbers follow the member order, not start then end: endDateTime is field 2 and
        /// startDateTime is field 5. Changing either number breaks compatibility with data already
        /// encoded.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"endDateTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long endDateTime
        {
            get { return _endDateTime; }
            set { _endDateTime = value; }
        }

        private int _event_deadline_id = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"event_deadline_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int event_deadline_id
        {
            get { return _event_deadline_id; }
            set { _event_deadline_id = value; }
        }

        private int _number = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int number
        {
            get { return _number; }
            set { _number = value; }
        }

        private long _startDateTime = default(long);
        /// <summary>
        /// Neither setter compares startDateTime with endDateTime, so any pair of longs is accepted
        /// and sent as given.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"startDateTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
