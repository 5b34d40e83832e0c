/*
 * Defines DrawNewPacket, a protobuf-net message with two optional ints: actionType at field 1 and
 * drawMachineID at field 2.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DrawNewPacket")]
    public partial class DrawNewPacket : global::ProtoBuf.IExtensible
    {
        public DrawNewPacket() {}

        /// <summary>
        /// Both fields default to 0 and are dropped from the output at that value. For example,
        /// actionType 1 with drawMachineID 5 encodes as 0x08 0x01 0x10 0x05, and setting both to 0
        /// yields an empty payload.
        /// </summary>
        private int _actionType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        /// <summary>
        /// Field numbers, not property names, identify data on the wire, so the number 2 must stay
        /// fixed for peers to agree.
        /// </summary>
        private int _drawMachineID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"drawMachineID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int drawMachineID
        {
            get { return _drawMachineID; }
            set { _drawMachineID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
