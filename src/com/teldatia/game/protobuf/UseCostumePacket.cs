/*
 * Carries three ints, actionType, costumeSid and roleSid, as fields 1 to 3 of a protobuf-net
 * message.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UseCostumePacket")]
    public partial class UseCostumePacket : global::ProtoBuf.IExtensible
    {
        public UseCostumePacket() {}

        private int _actionType = default(int);
        /// <summary>
        /// Each of the three fields is a varint that is left out when 0; with actionType 1,
        /// costumeSid 0 and roleSid 5 the body is 0x08 0x01 0x18 0x05.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        private int _costumeSid = default(int);
        /// <summary>
        /// No value is validated here; any int, including a negative one that takes ten bytes under
        /// TwosComplement, is written as set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"costumeSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int costumeSid
        {
            get { return _costumeSid; }
            set { _costumeSid = value; }
        }

        private int _roleSid = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roleSid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleSid
        {
            get { return _roleSid; }
            set { _roleSid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Unknown fields from the wire are kept for re-serialization.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
