/*
 * A log packet pairing two integer IDs under tags 1 and 2. Each is optional and defaults to 0, so
 * a sender that sets only one ID writes only that tag.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientTeachingLogPacket")]
    public partial class ClientTeachingLogPacket : global::ProtoBuf.IExtensible
    {
        public ClientTeachingLogPacket() {}

        /// <summary>
        /// A negative ID is written as a ten-byte varint because of TwosComplement; no range check
        /// is made here.
        /// </summary>
        private int _teachingActionID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"teachingActionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teachingActionID
        {
            get { return _teachingActionID; }
            set { _teachingActionID = value; }
        }

        /// <summary>
        /// Independent of teachingActionID: nothing in this class ties the two values together or
        /// requires both.
        /// </summary>
        private int _teachingTriggerCheckID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"teachingTriggerCheckID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teachingTriggerCheckID
        {
            get { return _teachingTriggerCheckID; }
            set { _teachingTriggerCheckID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
