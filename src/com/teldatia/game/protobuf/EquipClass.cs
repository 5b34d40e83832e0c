/*
 * Defines EquipClass, a protobuf-net message of four optional int fields numbered 1 to 4: equipID,
 * equipLV, equipSid and roleSid. Each is varint-encoded and left out while it is 0, so an instance
 * with all four at 0 serializes to nothing.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EquipClass")]
    public partial class EquipClass : global::ProtoBuf.IExtensible
    {
        public EquipClass() {}

        /// <summary>
        /// For example, equipID 300 is written as the tag 0x08 followed by the varint 0xAC 0x02,
        /// three bytes in all.
        /// </summary>
        private int _equipID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"equipID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int equipID
        {
            get { return _equipID; }
            set { _equipID = value; }
        }

        private int _equipLV = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"equipLV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int equipLV
        {
            get { return _equipLV; }
            set { _equipLV = value; }
        }

        /// <summary>
        /// equipSid and equipID are distinct fields, numbers 3 and 1, and nothing here checks their
        /// values against each other.
        /// </summary>
        private int _equipSid = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"equipSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int equipSid
        {
            get { return _equipSid; }
            set { _equipSid = value; }
        }

        /// <summary>
        /// roleSid is a plain int with no link to any other member of this class. Under
        /// TwosComplement, a negative value costs ten bytes on the wire.
        /// </summary>
        private int _roleSid = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"roleSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleSid
        {
            get { return _roleSid; }
            set { _roleSid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
