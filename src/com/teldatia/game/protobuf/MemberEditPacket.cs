/*
 * Request message with three optional int fields, numbered 1 to 3: an action code, a player id and
 * a position. Each defaults to 0, and a 0 is not written, so the receiver can't tell an explicit 0
 * from an absent field. A packet with all three at 0 serializes to no bytes unless extension data
 * is stored.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MemberEditPacket")]
    public partial class MemberEditPacket : global::ProtoBuf.IExtensible
    {
        public MemberEditPacket() {}

        private int _actionType = default(int);
        /// <summary>
        /// The action value is carried as a bare number; nothing in this class gives it a meaning
        /// or checks its range.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        private int _player_id = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }

        private int _position = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
