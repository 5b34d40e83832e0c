/*
 * Groups five integers, completedTimes, day, gotReward, questID and questSid, as protobuf fields 1
 * to 5, each optional and omitted when 0. questID and questSid are separate fields with separate
 * numbers. questSid has the same name as the single field of CQReward, but nothing in this class
 * links the two.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CeremonyClass")]
    public partial class CeremonyClass : global::ProtoBuf.IExtensible
    {
        public CeremonyClass() {}

        /// <summary>
        /// Field 1 is a count stored as a signed int, so nothing stops a negative value from being
        /// set and sent.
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
        /// Field 2. 0 is the default, so a day of 0 is indistinguishable from a day that was never
        /// sent.
        /// </summary>
        private int _day = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int day
        {
            get { return _day; }
            set { _day = value; }
        }

        /// <summary>
        /// Field 3 is an int rather than a bool, so any numeric state round-trips unchanged.
        /// </summary>
        private int _gotReward = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"gotReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gotReward
        {
            get { return _gotReward; }
            set { _gotReward = value; }
        }

        /// <summary>
        /// Field 4 is independent of questSid in field 5.
        /// </summary>
        private int _questID = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"questID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int questID
        {
            get { return _questID; }
            set { _questID = value; }
        }

        /// <summary>
        /// Field 5 is written last, because protobuf-net emits fields in ascending number order.
        /// </summary>
        private int _questSid = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"questSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int questSid
        {
            get { return _questSid; }
            set { _questSid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
