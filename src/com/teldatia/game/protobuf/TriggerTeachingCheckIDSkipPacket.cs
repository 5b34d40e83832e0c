/*
 * Carries one int, finishTriggerTeachingCheckID, under field 1, with the same layout as
 * TriggerTeachingCheckIDCompletePacket but under its own contract name.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TriggerTeachingCheckIDSkipPacket")]
    public partial class TriggerTeachingCheckIDSkipPacket : global::ProtoBuf.IExtensible
    {
        public TriggerTeachingCheckIDSkipPacket() {}

        private int _finishTriggerTeachingCheckID = default(int);
        /// <summary>
        /// Omitted on write when 0; a value of 7 is sent as the two bytes 0x08 0x07.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"finishTriggerTeachingCheckID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int finishTriggerTeachingCheckID
        {
            get { return _finishTriggerTeachingCheckID; }
            set { _finishTriggerTeachingCheckID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Keeps unrecognized fields so that a round trip does not drop them.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
