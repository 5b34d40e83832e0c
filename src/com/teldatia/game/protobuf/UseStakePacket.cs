/*
 * Carries two ints, actionType and trainingSetDataID, as fields 1 and 2 of a protobuf-net message.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UseStakePacket")]
    public partial class UseStakePacket : global::ProtoBuf.IExtensible
    {
        public UseStakePacket() {}

        private int _actionType = default(int);
        /// <summary>
        /// Omitted on write when 0; neither field is validated here, so any int set by the caller
        /// is sent as is.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        private int _trainingSetDataID = default(int);
        /// <summary>
        /// Field 2 has tag byte 0x10; trainingSetDataID 150 is written as 0x10 0x96 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"trainingSetDataID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int trainingSetDataID
        {
            get { return _trainingSetDataID; }
            set { _trainingSetDataID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Unknown fields are stored lazily here.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
