/*
 * Protobuf message sending a count (tag 1) and an equipSid (tag 2), both ints.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StrengthenEquipPacket")]
    public partial class StrengthenEquipPacket : global::ProtoBuf.IExtensible
    {
        public StrengthenEquipPacket() {}

        /// <summary>
        /// Varint-encoded and skipped when 0, so a packet with count 0 arrives with the field
        /// absent and reads as 0. A value of 300 needs 9 bits and so takes two bytes.
        /// </summary>
        private int _count = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        /// <summary>
        /// An equipSid of 0 is likewise omitted; only nonzero ids are written.
        /// </summary>
        private int _equipSid = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"equipSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int equipSid
        {
            get { return _equipSid; }
            set { _equipSid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
