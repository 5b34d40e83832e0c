/*
 * Declares a protobuf-net message of two optional 32-bit integers, actionType as field 1 and
 * player_id as field 2, each written as a varint only when nonzero.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllRejectPacket")]
    public partial class AllRejectPacket : global::ProtoBuf.IExtensible
    {
        public AllRejectPacket() {}

        private int _actionType = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        /// <summary>
        /// A player_id of 0 is not sent and reads back as 0; a negative value takes ten bytes
        /// because TwosComplement sign-extends it to 64 bits.
        /// </summary>
        private int _player_id = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
