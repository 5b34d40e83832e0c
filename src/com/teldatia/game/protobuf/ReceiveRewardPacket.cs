/*
 * Sends one int, missionID, as field 1 of a protobuf message. protobuf-net maps the property
 * through its attributes, and the extension slot holds undeclared fields.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReceiveRewardPacket")]
    public partial class ReceiveRewardPacket : global::ProtoBuf.IExtensible
    {
        public ReceiveRewardPacket() {}

        /// <summary>
        /// TwosComplement means a plain varint, so 12 encodes as 08 0C. Any negative value takes
        /// ten bytes because it is sign-extended to 64 bits.
        /// </summary>
        private int _missionID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"missionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int missionID
        {
            get { return _missionID; }
            set { _missionID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
