/*
 * Defines a protobuf-net message of three optional varint integers, buffID, playerID and token,
 * numbered 1 to 3.
 */
namespace com.teldatia.game.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SendWorldBossBuffPacket")]
    public partial class SendWorldBossBuffPacket : global::ProtoBuf.IExtensible
    {
        public SendWorldBossBuffPacket() {}

        private int _buffID = default(int);
        /// <summary>
        /// Each of the three integers defaults to 0 and is skipped on write at that value, so a
        /// message with all three at zero serialises to an empty body.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buffID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buffID
        {
            get { return _buffID; }
            set { _buffID = value; }
        }

        private int _playerID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int playerID
        {
            get { return _playerID; }
            set { _playerID = value; }
        }

        /// <summary>
        /// A negative token is still valid for int but costs ten bytes as a two's-complement
        /// varint, against at most five for non-negative values.
        /// </summary>
        private int _token = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int token
        {
            get { return _token; }
            set { _token = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
